/*
 * Coroutine that slides the camera across the x-z plane toward a page's local position at a fixed
 * height of 10. It moves screenTransitionSpeed per axis each frame and snaps onto the goal once
 * close enough.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class CameraController : MonoBehaviour 
{
    public float screenTransitionSpeed;

    public virtual IEnumerator MoveToPage(GameObject page)
    {
        Vector3 goalVector = page.transform.localPosition;
        // Band of 0.1 either side of the goal on x and z; stepping stops once both lie inside it,
        // so steps need not land exactly.
        float minimumZ = goalVector.z - 0.1f;
        float maximumZ = goalVector.z + 0.1f;
        float minimumX = goalVector.x - 0.1f;
        float maximumX = goalVector.x + 0.1f;
        goalVector.y = 10;

        if(transform.localPosition != goalVector)
        {
            while(transform.localPosition != goalVector)
            {
                // These are read before this frame's steps, so the snap test uses old values; e.g.
                // with goal x 0, speed 0.25 and x 0.3, x steps to 0.05, then snaps on the next
                // frame.
                float z = transform.localPosition.z;
                float x = transform.localPosition.x;


                if (z > maximumZ)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (transform.localPosition.z - screenTransitionSpeed));
                }

                if (x > maximumX)
                {
                    transform.localPosition = new Vector3((transform.localPosition.x - screenTransitionSpeed), transform.localPosition.y, transform.localPosition.z);
                }

                if (z < minimumZ)
                {
                    transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, (transform.localPosition.z + screenTransitionSpeed));
                }

                if (x < minimumX)
                {
                    transform.localPosition = new Vector3((transform.localPosition.x + screenTransitionSpeed), transform.localPosition.y, transform.localPosition.z);
                }

                if ((z >= minimumZ && z <= maximumZ) && (x >= minimumX && x <= maximumX)) transform.localPosition = goalVector;
                yield return null;
            }
        }
    }
}
