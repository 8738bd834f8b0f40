using UnityEngine;

namespace SporeAI
{
    /// <summary>
    /// The creature a SporeAI.Handler drives.
    /// </summary>
    public interface ISporeAIController
    {
        IAnimationController GetAnimationController();
        bool IsCanMove();
        Transform GetTransform();
    }
}
