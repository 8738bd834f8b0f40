using UnityEngine;

namespace SporeAI
{
    /// <summary>
    /// A bot's goal (food, buff rock).
    /// </summary>
    public interface IGoalObject
    {
        Vector3 GetPosition();
    }
}
