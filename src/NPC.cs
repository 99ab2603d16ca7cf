/*
 * Clicking this collider asks the Player-tagged object's InputController to move the arrow here.
 */
using UnityEngine;

[System.Serializable]
public class NPC : Actor
{
    

    public virtual void OnMouseDown()
    {
        (GameObject.FindGameObjectWithTag("Player").GetComponent(typeof(InputController)) as InputController).SetInteractionTarget(gameObject);
    }
}
