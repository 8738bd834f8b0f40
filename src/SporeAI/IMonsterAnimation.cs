using UnityEngine;

namespace SporeAI
{
    /// <summary>
    /// Leg animation of a walking monster (MonsterAnimationController).
    /// </summary>
    public interface IMonsterAnimation
    {
        void LegsMove(Vector3 legsDirection);
    }
}
