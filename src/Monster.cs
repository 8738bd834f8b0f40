using SporeAI;
using StandartPhysics;
using UnityEngine;
using Weapons;

/// <summary>
/// Base of Player and Enemy: health, speed and damage from the improve params, skin and weapon,
/// movement and the damage events. Engine messages are declared by the subclasses, which call
/// BaseAwake (Player also BaseUpdate).
/// </summary>
public abstract class Monster : MonoBehaviour, IBehaviourObject, IStandartPhysics
{
    public enum eMonsterStatus { Alive, Death }

    public eMonsterStatus MonsterStatus;
    public FreezeStatus.StatusType MonsterFreeze = FreezeStatus.StatusType.UnFreezed;

    public Transform bodyTransform;
    public Rigidbody rigidBody;
    public Animator animator;
    public Collider Collider;
    public MonsterAnimationController animationController;
    public StandartPhysics.Motion MotionSystem;

    public Abilities Abilities;
    public Buffs Buffs;
    public ImproveParams ImproveParam;
    public MonsterSkin Skin;
    public Weapon Weapon;

    public StatusBar3D StatusBar;

    public bool isLoaded;
    public int Level = 1;

    // Speed and damage multipliers of the Acceleration and DoubleDamage buffs and abilities.
    public static float AccelerationMul = 1.5f;
    public static float DoubleDamageMul = 2f;
    // Regeneration heals this share of the maximum health per second.
    public static float RegenerationPerSecond = 0.05f;

    private float _health;

    protected void BaseAwake()
    {
        bodyTransform = transform;
        animator = GetComponent<Animator>();
        animationController = new MonsterAnimationController(animator);
        MotionSystem = new StandartPhysics.Motion();
    }

    protected void BaseUpdate()
    {
        Abilities.Update();
    }

    public void CreateStatusBarUnderMonster()
    {
        StatusBar = GetComponentInChildren<MonsterStatusBar>(true);
        if (StatusBar != null)
        {
            StatusBar.Owner = this;
        }
    }

    #region Health
    public float GetHealth()
    {
        return _health;
    }

    public void SetHealth(float health)
    {
        _health = health;
    }

    public float GetMaxHealth()
    {
        return GetImprovedValue(ImproveParams.ImproveParamTypes.MaxHealth, MonsterSkin.ImpactParams.MaxHealth);
    }

    public void AddHealth(int health)
    {
        _health = Mathf.Min(_health + health, GetMaxHealth());
    }

    // One frame of the Regeneration buff or ability.
    public void RegenerateHealth()
    {
        float maxHealth = GetMaxHealth();
        _health = Mathf.Min(_health + maxHealth * RegenerationPerSecond * Time.deltaTime, maxHealth);
    }

    public void TakeDamage(float damage, Monster attacker)
    {
        if (MonsterStatus == eMonsterStatus.Death || (Buffs != null && Buffs.IsBuffActive(Buffs.eType.Shield)))
        {
            return;
        }

        _health -= damage;
        DelegatesManager.OnMonsterTakeDamage(this, attacker, (int)damage);

        if (_health <= 0)
        {
            _health = 0;
            MonsterStatus = eMonsterStatus.Death;
            DelegatesManager.OnMonsterKillMonster(attacker, this);

            string attackerName = attacker != null ? attacker.GetNickName() : string.Empty;
            DelegatesManager.OnMonsterDeath(this, new TextDamageReason(attackerName + " has killed you!", attackerName));
        }
    }
    #endregion

    // The name shown on the monster's status bar, else its object's name.
    public string GetNickName()
    {
        if (StatusBar != null && StatusBar.NickName != null && !string.IsNullOrEmpty(StatusBar.NickName.text))
        {
            return StatusBar.NickName.text;
        }

        return name;
    }

    public float GetDamageFromImprove()
    {
        float damage = GetImprovedValue(ImproveParams.ImproveParamTypes.Damage, MonsterSkin.ImpactParams.Damage);
        if (Buffs != null && Buffs.IsBuffActive(Buffs.eType.DoubleDamage))
        {
            damage *= DoubleDamageMul;
        }

        return damage;
    }

    /// <summary>
    /// Basic value plus the improvement, with the worn skin parts' and the shown weapon's impact.
    /// </summary>
    private float GetImprovedValue(ImproveParams.ImproveParamTypes type, MonsterSkin.ImpactParams impact)
    {
        float skinImpact = Skin.GetImpactParam(impact, Skin.GetForeLimbsIndex(), Skin.GetBodyIndex(),
            Skin.GetHindLimbsIndex());
        if (Weapon != null)
        {
            skinImpact += Weapon.GetImpactParam(impact, (int)Weapon.GetWeaponType(), Weapon.GetWeaponViewID());
        }

        return ImproveParam.GetBasicValueForImprove(type) + ImproveParam.GetImproveValue(type, skinImpact);
    }

    #region Speed, IStandartPhysics, IBehaviourObject
    public float GetBasicSpeed()
    {
        return ImproveParam.GetBasicValueForImprove(ImproveParams.ImproveParamTypes.Speed);
    }

    public float GetActualSpeed()
    {
        float speed = GetImprovedValue(ImproveParams.ImproveParamTypes.Speed, MonsterSkin.ImpactParams.Speed);
        if ((Buffs != null && Buffs.IsBuffActive(Buffs.eType.Acceleration)) ||
            (Abilities != null && Abilities.IsNowUsedAbility(Abilities.eType.Acceleration)))
        {
            speed *= AccelerationMul;
        }

        return speed;
    }

    public Transform GetTransform()
    {
        return transform;
    }

    public Vector3 GetPosition()
    {
        return transform.position;
    }

    public GameObject GetGameObject()
    {
        return gameObject;
    }
    #endregion

    public void SetRotY(float y)
    {
        Vector3 angles = bodyTransform.eulerAngles;
        bodyTransform.eulerAngles = new Vector3(angles.x, y, angles.z);
    }

    /// <summary>
    /// Moves by world-space input at the actual speed and turns to face it.
    /// </summary>
    public void Move(Vector3 input)
    {
        MotionSystem.Move(new MoveParams(this, input, GetBasicSpeed(), GetActualSpeed(), animationController));
    }
}
