using SporeAI;
using UnityEngine;
using Weapons;

/// <summary>
/// A bot monster (tagged "Enemy"), driven by the SporeAI.Handler on the same object. It drops its
/// remains and deactivates on death, and stops for a while when the player freezes enemies.
/// </summary>
public class Enemy : Monster, ISporeAIController
{
    public float FreezeDuration = 5f;

    private float _freezeTimer;

    void Awake()
    {
        BaseAwake();

        ImproveParam = new ImproveParams(this);
        Buffs = new Buffs(this);
        Skin = new MonsterSkin(this);
        Weapon = Helper.FindComponentInChildWithTag<Weapon>(bodyTransform, "Weapon");
    }

    void Start()
    {
        CreateStatusBarUnderMonster();
        // A spawned bot's level is drawn within two levels of the player's, never below 1.
        int playerLevel = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>().GetPlayerLevel();
        Level = Mathf.Max(1, playerLevel + Random.Range(-2, 3));
        SetHealth(GetMaxHealth());
    }

    void Update()
    {
        Buffs.Update();

        if (MonsterFreeze == FreezeStatus.StatusType.Freezed)
        {
            _freezeTimer -= Time.deltaTime;
            if (_freezeTimer <= 0)
            {
                MonsterFreeze = FreezeStatus.StatusType.UnFreezed;
            }
        }
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterDeath += OnEnemyDeath;
        DelegatesManager.OnEnemyFreeze += OnEnemyFreeze;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterDeath -= OnEnemyDeath;
        DelegatesManager.OnEnemyFreeze -= OnEnemyFreeze;
    }

    private void OnEnemyDeath(Monster monster, IDamageReason killer)
    {
        if (monster != this)
        {
            return;
        }

        MonsterStatus = eMonsterStatus.Death;
        FoodManager.Link.SpawnMonsterRemains(GetPosition(), Level, true);
        gameObject.SetActive(false);
    }

    private void OnEnemyFreeze()
    {
        MonsterFreeze = FreezeStatus.StatusType.Freezed;
        _freezeTimer = FreezeDuration;
        GetHandler().Agent.ResetPath();
        animationController.Move(1f, false);
    }

    /// <summary>
    /// Food calls this after healing the enemy; the argument is the enemy's own object. The eaten
    /// food has moved, so the path to it is dropped and the handler steers anew.
    /// </summary>
    public void OnEatFood(GameObject self)
    {
        GetHandler().Agent.ResetPath();
    }

    public Handler GetHandler()
    {
        return GetComponent<Handler>();
    }

    // Leg animation in the body's own frame, as the player's.
    public void LegsAnimation(Vector3 direction)
    {
        animationController.LegsMove(Quaternion.Euler(0, -bodyTransform.localEulerAngles.y, 0) * direction);
    }

    public IAnimationController GetAnimationController()
    {
        return animationController;
    }

    public bool IsCanMove()
    {
        return MonsterStatus == eMonsterStatus.Alive && MonsterFreeze == FreezeStatus.StatusType.UnFreezed;
    }
}
