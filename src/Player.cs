/*
 * Refreshes the Animator from NavMeshAgent velocity every frame. On entering a Page-tagged trigger
 * it runs the Main Camera's MoveToPage coroutine, hosted by this component rather than by the
 * camera.
 */
using UnityEngine;

[System.Serializable]
public class Player : Actor
{
    InputController input;

    public virtual void Update()
    {
        ControlAnimator();
    }

    public virtual void OnTriggerEnter(Collider collider)
    {
        // This starts one MoveToPage coroutine each time the player enters a Page trigger.
        if (collider.tag == "Page") StartCoroutine((GameObject.Find("Main Camera").GetComponent(typeof(CameraController)) as CameraController).MoveToPage(collider.gameObject));
    }

    /// <summary>
    /// Same arrow update as InputController's version.
    /// </summary>
    public virtual void SetInteractionTarget(GameObject target)
    {
        print(target.name);
        (GameObject.Find("Interaction Arrow").GetComponent(typeof(InteractionArrow)) as InteractionArrow).SetInteractionTarget(target);
    }
}
