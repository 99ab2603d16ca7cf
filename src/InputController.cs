/*
 * While the left mouse button is held, each frame turns the cursor into a point on the y=0 plane.
 * That point goes to this object's NavigationAgent as its goal and to the Interaction Arrow as a
 * movement marker. Clicks whose ray first hits an NPC-tagged collider skip this and reach the
 * arrow through SetInteractionTarget instead.
 */
using UnityEngine;

[System.Serializable]
public class InputController : MonoBehaviour 
{
    public int horizontal, vertical;

    bool doubleInput;

    public virtual void Update()
    {
        ControlMovement();
    }

    public virtual object GetMouseLocation()
    {
        Ray ray;
        RaycastHit hit;
        Vector3 rayLocation;
        ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        hit = new RaycastHit();
        // One unit along the camera ray, not the raycast hit point.
        rayLocation = ray.origin + ray.direction;
        if(Physics.Raycast(ray, out hit) && hit.collider.gameObject.tag == "NPC")
        {
            return null;
        }
        else {
            rayLocation.y = 0;
            return rayLocation;
        
        }
        
    }

    public virtual void ControlMovement()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {
            if(GetMouseLocation() != null)
            {
                var agent = gameObject.GetComponent(typeof(NavigationAgent)) as NavigationAgent;
                // GetMouseLocation boxes the Vector3, so this as-cast unboxes it; a second raycast
                // runs here.
                var guiTarget = GetMouseLocation() as Vector3?;
                if(guiTarget != null && guiTarget.HasValue)
                {
                    var target = guiTarget.Value;
                    agent.SetGoal(target);
                    var arrow = GameObject.Find("Interaction Arrow").GetComponent(typeof(InteractionArrow)) as InteractionArrow;
                    arrow.SetMovementTarget(target);
                }
                
            }
        }
    }

    public virtual void ControInteraction()
    {
        if (Input.GetKey(KeyCode.Mouse0))
        {

        }
    }

    public virtual void SetInteractionTarget(GameObject target)
    {
        // Logs the name before moving the arrow.
        print(target.name);
        (GameObject.Find("Interaction Arrow").GetComponent(typeof(InteractionArrow)) as InteractionArrow).SetInteractionTarget(target);
    }
}
