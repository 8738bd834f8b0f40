using UnityEngine;

namespace StandartPhysics
{
    /// <summary>
    /// One step of Motion.Move: who moves, where, how fast, and which animation follows.
    /// </summary>
    public class MoveParams
    {
        public IStandartPhysics Object;
        public Vector3 Direction;
        public float BasicSpeed;
        public float ActualSpeed;
        public IAnimationController Animation;

        public MoveParams(IStandartPhysics obj, Vector3 direction, float basicSpeed, float actualSpeed, IAnimationController animation)
        {
            Object = obj;
            Direction = direction;
            BasicSpeed = basicSpeed;
            ActualSpeed = actualSpeed;
            Animation = animation;
        }
    }
}
