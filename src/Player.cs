/*
 * Drives the player's monster. Awake finds the scene objects it needs. Start builds the player's
 * subsystems in a set order, loads saved data and sets up the status bar. FixedUpdate reads
 * joystick input and moves the player, but only while the game is running. Spawn resets the player
 * at a random spawn point. Death and kill events arrive through DelegatesManager; subscribing in
 * OnEnable and unsubscribing in OnDisable ties them to whether the object is active. Level is
 * worked out from experience using a cubic threshold curve.
 */
using UnityEngine;
using Weapons;

public class Player : Monster
{
    internal PlayerBuffs PlayerBuffs;
    internal PlayerData PlayerData;
    internal AchievementData AchievementData;
    internal LootboxData LootboxData;
    internal WeaponData WeaponData;
    public PopupVisualCurrency PopUpCurrency;
    private MonsterEatEffect EatEffect;

    public GameObject[] SpawnPoints;
    private GameObject ShootingArrow;
    private Vector3 lastShootingDirection;

    void Awake()
    {
        BaseAwake();

        ShootingArrow = GameObject.FindGameObjectWithTag("ShootingArrow");
        GameObject visualCurrencyObject = GameObject.FindGameObjectWithTag("VisualCurrency");
        if (visualCurrencyObject != null)
        {
            PopUpCurrency = visualCurrencyObject.GetComponent<PopupVisualCurrency>();
        }
    }

    void Start()
    {
        // Unless the FirstStart preference equals 1, every saved PlayerPrefs value is deleted
        // before any data is loaded.
        if (PlayerPrefs.GetInt("FirstStart") != 1)
        {
            PlayerPrefs.DeleteAll();
        }

        bodyTransform = transform;
        rigidBody = GetComponent<Rigidbody>();
        animator = GetComponent<Animator>();
        animationController = new MonsterAnimationController(animator);

        // Order matters here. Skin is built before PlayerData, so nothing saves skin records until
        // PlayerData exists. LootboxData is built only after LoadFirstStartData has run.
        Abilities = new Abilities(this);
        ImproveParam = new ImproveParams(this);
        Buffs = new Buffs(this);
        PlayerBuffs = new PlayerBuffs(this);
        Skin = new MonsterSkin(this);
        PlayerData = new PlayerData(this);
        AchievementData = new AchievementData();
        WeaponData = new WeaponData(this);
        Weapon = Helper.FindComponentInChildWithTag<Weapon>(bodyTransform, "Weapon");

        PlayerData.LoadFirstStartData();
        LootboxData = new LootboxData(this);
        CreateStatusBarUnderMonster();

        StatusBar.Hide();
        isLoaded = true;

        // The nickname is read after the possible wipe above, so after a reset it comes from
        // whatever has been stored since.
        StatusBar.UpdateNickName(PlayerPrefs.GetString("Data_Name"));
        Collider = GetComponent<Collider>();

        if (Weapon != null)
        {
            Weapon.ChangeWeaponType(WeaponData.GetSelectedWeapon().Type, WeaponData.GetSelectedWeapon().ViewID);
        }
    }

    void FixedUpdate()
    {
        // Movement runs only while a GameManager exists and reports the Game status.
        if (GameManager.Link == null || GameManager.Link.GetGameStatus() != GameManager.eGameStatus.Game)
        {
            return;
        }

        MovePlayer();
    }

    void Update()
    {
        BaseUpdate();

        if (Buffs != null)
        {
            Buffs.Update();
        }
    }

    public void Spawn()
    {
        // Spawn points are looked up on every spawn. Random.Range with integers excludes its upper
        // bound, so the pick is 0 to Length - 1.
        SpawnPoints = GameObject.FindGameObjectsWithTag("SpawnPoint");

        if (Weapon != null)
        {
            Weapon.ChangeWeaponType(WeaponData.GetSelectedWeapon().Type, WeaponData.GetSelectedWeapon().ViewID);
        }

        // The worn skin is reapplied without previews before the object is activated and its
        // health is restored.
        Skin.UpdateSkin();
        int spawn = Random.Range(0, SpawnPoints.Length);
        bodyTransform.position = SpawnPoints[spawn].transform.position;
        gameObject.SetActive(true);
        StatusBar.HideIcon();
        SetHealth(GetMaxHealth());
        MonsterStatus = eMonsterStatus.Alive;
        MonsterFreeze = FreezeStatus.StatusType.UnFreezed;
        Buffs.DeActivateAllBuffs();
        StatusBar.Show();
        GameObject effect = Helper.GetChildObjectWithTag(bodyTransform, "HealEffect");
        if (effect != null)
        {
            effect.SetActive(false);
        }

        // Velocity is cleared so no momentum carries over from before the spawn.
        rigidBody.velocity = Vector3.zero;
    }

    void MovePlayer()
    {
        if (MonsterFreeze == FreezeStatus.StatusType.Freezed)
        {
            return;
        }

        //Movement
        var input = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0,
            CnControls.CnInputManager.GetAxis("Vertical"));
        // The world-space input is rotated by the negative body yaw, so the leg animation gets a
        // direction relative to where the monster faces, while Move receives the raw input. For
        // example, at a yaw of 90 an input of (0,0,1) becomes (-1,0,0), a step to the left.
        var rotated = Quaternion.Euler(0, -bodyTransform.localEulerAngles.y, 0) * input;

        animationController.LegsMove(rotated);
        Move(input);
    }

    public int GetPlayerLevel()
    {
        // Recomputes the level from the current experience and caches it in Level on every call.
        Level = GeneratePlayerLevel();

        return Level;
    }

    private int GeneratePlayerLevel()
    {
        // The threshold for level 0 is 0, so any experience reaches at least level 1. The loop
        // returns the first level whose threshold is above the experience. With a multiplier of 1
        // the thresholds are 0, 4, 13, 28 and 50, so 30 experience gives level 4.
        int level = 0;
        while (PlayerData.GetPlayerExp() >= GetNeedExpForLevel(level))
        {
            level++;
        }

        return level;
    }

    public int GetNeedExpForLevel(int levelID)
    {
        if (levelID < 1)
        {
            return 0;
        }

        float a = 4;
        float x = levelID;
        // Computes a x² minus x(x−1)/2 times (a − x + (2x−1)/3), with a = 4, then scales it by the
        // remote multiplier and rounds. For x = 3 that is 36 − 3 × 2.667 = 28. The curve grows
        // roughly with x³/6.
        return Mathf.RoundToInt((a * Mathf.Pow(x, 2) - x * (x - 1) / 2 * (a - x + (2 * x - 1) / 3)) *
                                RemoteSettingsMonster.Link.NextLevelExpMultiplier);
    }

    public void OnPlayerDeath(Monster monster, IDamageReason killer)
    {
        if (monster != this)
        {
            return;
        }

        // Deactivating the object makes Unity call OnDisable, which unsubscribes these handlers
        // and destroys PlayerBuffs. They stay unsubscribed until Spawn activates the object again
        // and OnEnable runs.
        MonsterStatus = eMonsterStatus.Death;
        gameObject.SetActive(false);
        if (Weapon != null)
        {
            Weapon.HideWeapon();
        }
    }

    public void OnPlayerKillEnemy(Monster attacker, Monster victim)
    {
        if (attacker != this)
        {
            return;
        }

        AudioManager.Link.playKillEnemy();
        if (PlayerData != null)
        {
            // Experience comes from the victim's and the attacker's levels. The LVL popup appears
            // only when AddPlayerExp returns true.
            if (PlayerData.AddPlayerExp(GameConstants.ExpForKillEnemy(victim.Level, attacker.Level)))
            {
                PopUpCurrency.Show(true, Currency.eCurrency.LVL, bodyTransform.position);
            }
        }
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterDeath += OnPlayerDeath;
        DelegatesManager.OnMonsterKillMonster += OnPlayerKillEnemy;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterDeath -= OnPlayerDeath;
        DelegatesManager.OnMonsterKillMonster -= OnPlayerKillEnemy;
        // PlayerBuffs.Destroy runs on every disable, including the deactivation that happens on
        // death.
        PlayerBuffs.Destroy();
    }

    public void OnDeathFromWorm()
    {
        if (GameManager.Link.GetGameStatus() == GameManager.eGameStatus.Game)
        {
            // Calls the death delegate directly, so OnPlayerDeath and any other subscribers run,
            // but only while the game is in the Game status.
            DelegatesManager.OnMonsterDeath(this, new TextDamageReason("Sand worm has killed you!", "Worm"));
        }
    }
}
