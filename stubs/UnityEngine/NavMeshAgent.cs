// Stand-in for the Unity engine (UnityEngine.AI): NavMeshAgent walks straight to its destination, speed units a second.
namespace UnityEngine.AI;

public class NavMeshAgent : Behaviour
{
    Vector3 dest;
    bool hasPath;
    public float speed = 3.5f;
    public bool SetDestination(Vector3 target) { dest = target; hasPath = true; return true; }
    public void ResetPath() { hasPath = false; }

    internal void Step(float dt)
    {
        if (!hasPath || dt <= 0) return;
        var from = transform.position;
        var to = Vector3.MoveTowards(from, dest, speed * dt);
        transform.position = to;
        var flat = new Vector3(to.x - from.x, 0, to.z - from.z);
        if (flat.sqrMagnitude > 1e-8f) transform.rotation = Quaternion.LookRotation(flat);
        if (to == dest) hasPath = false;
    }
}
