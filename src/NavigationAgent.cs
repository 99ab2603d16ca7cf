using UnityEngine;

[System.Serializable]
public class NavigationAgent : MonoBehaviour
{
    public Actor actor;
    public NavMeshAgent agent;
    public Vector3 goal;

    public virtual void Start()
    {
        actor = gameObject.GetComponent(typeof(Actor)) as Actor;
        agent = gameObject.GetComponent(typeof(NavMeshAgent)) as NavMeshAgent;
        // Rotation stays fixed, and facing is shown through the direction animator value instead.
        agent.updateRotation = false;
        goal = transform.localPosition;
    }

    public virtual void Update()
    {
        actor.SetDirection(Utility.GenerateIntFromVector(agent.velocity));
        agent.speed = actor.speed;
        // The goal starts at the actor's own position, so it stays put until SetGoal is called.
        if (goal != null) agent.destination = goal;
    }

    public virtual void SetGoal(Vector3 inputGoal)
    {
        goal = inputGoal;
    }
}
