/*
 * Marker that bobs on local z. Update starts a Bounce whenever bounceComplete is set, and Bounce
 * clears the flag while running and sets it again when done. The setters stop any bounce, move the
 * marker and set the flag so bouncing restarts from the new spot.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class InteractionArrow : MonoBehaviour 
{
    /// <summary>
    /// Doubles as an abort signal: when set, both Bounce loops exit.
    /// </summary>
    bool bounceComplete;

    public virtual void OnEnable()
    {
        bounceComplete = true;
    }

    public virtual void Update()
    {
        if(bounceComplete)StartCoroutine(Bounce());
    }

    public virtual void SetInteractionTarget(GameObject target)
    {
        // Stopping the running Bounce and setting the flag lets Update start a fresh one from the
        // new position.
        StopAllCoroutines();
        bounceComplete = true;
        print("Set interaction!");
        transform.localPosition = target.transform.localPosition;
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (transform.localPosition.z + 1));
    }

    public virtual void SetMovementTarget(Vector3 position)
    {
        print("Set movement!");
        StopAllCoroutines();
        bounceComplete = true;
        transform.localPosition = position;
        // Offset of 0.05 on z for ground points, against 1 for interaction targets.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (transform.localPosition.z + 0.05f));
    }

    public virtual IEnumerator Bounce()
    {
        float bounceSpeed = 0.01f;
        float bounceDegree = 0.2f;

        // Bounds are taken from the position at each start; 0.2 at 0.01 per frame is about 20
        // frames up and 20 down.
        float maxZ = transform.localPosition.z + bounceDegree;
        float minZ = transform.localPosition.z;

        bounceComplete = false;

        while(transform.localPosition.z < maxZ && !bounceComplete)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z + bounceSpeed);
            yield return null;
        }
        while(transform.localPosition.z > minZ && !bounceComplete)
        {
            transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, transform.localPosition.z - bounceSpeed);
            yield return null;
        }

        bounceComplete = true;


    }

    public virtual void Main()
    {
        
    }
}
