/*
 * Wraps a Unity Animator and translates monster actions into its parameters. Move scales playback
 * speed only while moving. Several methods do nothing except put the speed back to 1, so later
 * clips are not played at a leftover movement speed.
 */
using UnityEngine;
using Weapons;
using SporeAI;

public class MonsterAnimationController : IMonsterAnimation, IAnimationController
{
    private Animator animator;

    public MonsterAnimationController(Animator animator)
    {
        this.animator = animator;
    }

    public void Move(float speed, bool status)
    {
        if (status)
        {
            // The movement speed is applied to the whole Animator. Stopping resets it to 1.
            animator.speed = speed;
        }
        else
        {
            ResetAnimatorSpeed();
        }
        animator.SetBool("isMoved", status);
    }

    public void BodyMove(Vector3 handsDirection)
    {
        animator.SetFloat("WeaponVelocityX", handsDirection.x);
    }

    public void LegsMove(Vector3 legsDirection)
    {
        animator.SetFloat("VelocityX", legsDirection.x);
        animator.SetFloat("VelocityZ", legsDirection.z);
    }

    public void Shooting(WeaponsManager.eType type)
    {
        animator.SetTrigger("isShooting");

        // Gloves maps to 0 and every other weapon type to 1.
        if (type == WeaponsManager.eType.Gloves)
        {
            animator.SetInteger("WeaponType", 0);
        }
        else
        {
            animator.SetInteger("WeaponType", 1);
        }

        // The integer Random.Range excludes 5, so the view is a value from 1 to 4.
        animator.SetInteger("WeaponView", Random.Range(1,5));
    }

    public void Hit(WeaponsManager.eType type)
    {
        animator.SetTrigger("Hit");

        if (type == WeaponsManager.eType.Gloves)
        {
            animator.SetInteger("WeaponType", 0);
        }
        else
        {
            animator.SetInteger("WeaponType", 1);
        }

        // Hit uses the same weapon-type mapping and random view range as Shooting, so both
        // triggers receive matching parameters.
        animator.SetInteger("WeaponView", Random.Range(1, 5));
    }

    public void JumpInEath()
    {
        ResetAnimatorSpeed();
    }

    public void JumpOfEarth()
    {
        ResetAnimatorSpeed();
    }

    public void Attack()
    {
        ResetAnimatorSpeed();
    }

    public void DeathFromWorm()
    {
        animator.SetTrigger("DeathFromWorm");
        ResetAnimatorSpeed();
    }

    public void ResetAnimatorSpeed()
    {
        animator.speed = 1;
    }

    public void Death()
    {
        ResetAnimatorSpeed();
        // The speed is reset before the trigger so the death clip plays at normal speed.
        animator.SetTrigger("IsDeath");
    }

    public void ResetAnimation()
    {
        animator.SetBool("isMoved", false);
    }

    public void RandomHit()
    {
        animator.SetTrigger("RandomHit");
        // Picks 0 or 1, because the maximum of the integer overload is excluded.
        animator.SetInteger("RandomHitView", Random.Range(0, 2));
    }
}
