using UnityEngine;

namespace SporeAI
{
    /// <summary>
    /// Something a bot can pursue.
    /// </summary>
    public interface IBehaviourObject
    {
        Vector3 GetPosition();
        GameObject GetGameObject();
    }
}
