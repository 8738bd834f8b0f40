using UnityEngine;

namespace StandartPhysics
{
    /// <summary>
    /// Moves objects by their transform along a direction and turns them to face the motion.
    /// </summary>
    public class Motion
    {
        public void Move(MoveParams p)
        {
            if (p.Direction == Vector3.zero)
            {
                p.Animation.Move(1f, false);
                return;
            }

            Transform t = p.Object.GetTransform();
            t.position += p.Direction * p.ActualSpeed * Time.deltaTime;
            // TurnTowardsMove takes x mirrored, as FollowHandler passes it.
            TurnTowardsMove(p.Object, -p.Direction.x, p.Direction.z, p.ActualSpeed);
            // The clip plays faster as the actual speed rises above the basic one.
            p.Animation.Move(p.BasicSpeed > 0 ? p.ActualSpeed / p.BasicSpeed : 1f, true);
        }

        /// <summary>
        /// Turns the object toward the heading (-x, z) without moving it; speed sets how fast.
        /// </summary>
        public void TurnTowardsMove(IStandartPhysics obj, float x, float z, float speed)
        {
            if (x == 0 && z == 0)
            {
                return;
            }

            Transform t = obj.GetTransform();
            float yaw = Mathf.Atan2(-x, z) * Mathf.Rad2Deg;
            t.rotation = Quaternion.Lerp(t.rotation, Quaternion.Euler(0, yaw, 0), Mathf.Clamp01(speed * Time.deltaTime));
        }
    }
}
