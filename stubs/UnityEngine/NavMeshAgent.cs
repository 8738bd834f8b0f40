// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent walks straight to its destination, speed units a second.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    Vector3 dest;
    bool hasPath;
    public float speed = 3.5f;
    public bool isStopped;
    public Vector3 velocity;
    public Vector3 destination { get => dest; set => SetDestination(value); }
    public float remainingDistance => hasPath ? Vector3.Distance(transform.position, dest) : 0;
    public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }
    public void ResetPath() { hasPath = false; velocity = Vector3.zero; }

    internal void Step(float dt)
    {
        if (!hasPath || isStopped || dt <= 0) { velocity = Vector3.zero; return; }
        var from = transform.position;
        var to = Vector3.MoveTowards(from, dest, speed * dt);
        velocity = (to - from) / dt;
        transform.position = to;
        var flat = new Vector3(to.x - from.x, 0, to.z - from.z);
        if (flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        if (to == dest) hasPath = false;
    }
}
