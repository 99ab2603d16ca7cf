/*
 * Base character component whose ControlAnimator reads this object's NavMeshAgent velocity, stores
 * the four-way direction code from Utility, and passes that code and a walking flag to the
 * Animator.
 */
using UnityEngine;

[System.Serializable]
public class Actor : MonoBehaviour
{
    public float speed;
    int direction;

    Animator animator;

    public virtual void SetDirection(int inputDirection) 
    {
        direction = inputDirection;
    }
    public virtual void ControlAnimator()
    {
        animator = gameObject.GetComponent(typeof(Animator)) as Animator;
        var agent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;

        SetDirection(Utility.GenerateIntFromVector(agent.velocity));

        animator.SetInteger("direction", direction);

        // Exact comparison, so any nonzero velocity component counts as walking.
        if (agent.velocity != new Vector3(0,0,0))
        {
            animator.SetBool("walking", true);
        }

        else animator.SetBool("walking", false);
    }


}
