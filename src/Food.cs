/*
 * Handles a single edible pickup that a player, an enemy, or an object tagged "Slider" consumes by
 * entering its trigger. Spawn places the object, gives it a random yaw and, for standard food, a
 * random mesh, and restarts the optional hide countdown that Update runs down until it deactivates
 * the object. OnTriggerEnter works out healing and DNA from remote settings, active buffs and
 * abilities, and the game mode, then writes the running DNA totals to PlayerPrefs. It ends by
 * reusing the object: standard food respawns in place, and every other food type is hidden.
 */
using UnityEngine;
using SporeAI;


public class Food : WorldObjectSpawner, IGoalObject {

    public FoodManager.fType FoodType;
    public int AddsDNA;
    public int AddsHP;
    /// <summary>
    /// A value of -1 turns the hide countdown off. Any other value is the number of seconds the
    /// food stays active after each Spawn.
    /// </summary>
    public int HideTime = -1;
    float hideTimer;

    public void Spawn()
    {
        SpawnObject(this.gameObject,
                GetObjectRadius(this.gameObject),
                1, 1);

        // The integer overload of Random.Range excludes its maximum, so the yaw is a whole degree
        // from 0 to 358.
        this.gameObject.transform.eulerAngles = new Vector3(0, Random.Range(0, 359), 0);

        SetRandomMesh();

        // Restarting the timer here means a respawned standard food gets its full HideTime again.
        if (HideTime != -1)
        {
            hideTimer = HideTime;
        }
    }

    public void SetRandomMesh()
    {
        // Only standard food gets a random mesh. Other types keep the mesh they already have.
        if(FoodType != FoodManager.fType.Standart)
        {
            return;
        }

        this.gameObject.GetComponent<MeshFilter>().mesh =
            FoodManager.Link.poolMeshStandartFood[Random.Range(0, FoodManager.Link.poolMeshStandartFood.Length)].sharedMesh;
    }

    void Update()
    {
        if(HideTime == -1)
        {
            return;
        }

        if(this.gameObject.activeSelf == false)
        {
            return;
        }

        
        // The countdown runs in frame time. Once it reaches zero or below, it clamps to 0 and
        // hides the object until the next Spawn resets it.
        if (hideTimer > 0)
        {
            hideTimer -= Time.deltaTime;
        }
        else
        {
            hideTimer = 0;
            this.gameObject.SetActive(false);
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col != null)
        {
            if (col.tag == "Player")
            {
                Player player = col.GetComponent<Player>();


                // Healing scales with the eater's current health and is truncated to an int. For
                // example, health 80, percent 10 and static 5 give 80*10/100+5 = 13.
                AddsHP = (int)(player.GetHealth() * RemoteSettingHelper.Link.GetPercentHPperFood() / 100f + RemoteSettingHelper.Link.GetStaticHPperFood());

                int dnaMultiplier = 1;

                if(player.Buffs.IsBuffActive(Buffs.eType.DoubleDNA))
                {
                    dnaMultiplier = 2;
                }

                // The buff alone or the ability alone gives ×2. Both together give 2+2 = ×4.
                if(player.Abilities.IsNowUsedAbility(Abilities.eType.Double_DNA))
                {
                    if (dnaMultiplier > 1)
                    {
                        dnaMultiplier += 2;
                    }
                    else
                    {
                        dnaMultiplier = 2;
                    }
                }

                // In Normal mode DNA also goes to PlayerData, and the UI update event is not
                // raised. The other modes only update the PlayerPrefs totals and raise
                // OnDNAUpdated.
                if (GameMode.Link.GetGameMode() == GameMode.eGameMode.Normal)
                {
                    player.PlayerData.AddPlayerDNA(AddsDNA * (dnaMultiplier));

                    PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + AddsDNA * (dnaMultiplier));
                    PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + AddsDNA * (dnaMultiplier));
                }
                else if(GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger)
                {
                    // Monster remains give half DNA in Scavenger mode, using integer division.
                    // AddsDNA 5 at ×2 gives 10/2 = 5, and AddsDNA 3 at ×1 gives 1.
                    int dnaDivisor = 1;
                    if(FoodType == FoodManager.fType.MonsterRemains)
                    {
                        dnaDivisor = 2;
                    }

                    PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + (AddsDNA * dnaMultiplier / dnaDivisor));
                    PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + (AddsDNA * dnaMultiplier / dnaDivisor));
                    GameInterfaceDelegates.OnDNAUpdated();
                }
                else
                {
                    PlayerPrefs.SetInt("Data_GotDNAperRound", PlayerPrefs.GetInt("Data_GotDNAperRound") + AddsDNA * (dnaMultiplier));
                    PlayerPrefs.SetInt("Data_AccumDNAforLevel", PlayerPrefs.GetInt("Data_AccumDNAforLevel") + AddsDNA * (dnaMultiplier));
                    GameInterfaceDelegates.OnDNAUpdated();
                }

                // The win check reads the total that was just updated, so the pickup that crosses
                // the threshold triggers the win. The message shows twice the round total.
                if(GameMode.Link.GetGameMode() == GameMode.eGameMode.Scavenger &&
                    PlayerPrefs.GetInt("Data_GotDNAperRound") >= GameModeManager.Link.ActualNeedMoneyForWinScavengerMode())
                {
                    GameModeManager.Link.OnPlayerWin("You win! You get " + PlayerPrefs.GetInt("Data_GotDNAperRound")*2 + " DNA");
                }

                player.AddHealth(AddsHP);

                AudioManager.Link.playEatSound();

                ParticleSystem effect = EffectsManager.Link.GetEatFoodEffect();

                // The effect uses the food's local x and z with a fixed height of 0.09.
                effect.transform.localPosition = new Vector3(transform.localPosition.x,
                    0.09f, transform.localPosition.z);

                effect.Play();

                if (FoodType == FoodManager.fType.Standart)
                {
                    DelegatesManager.OnPlayerEatFood();
                }
            }
            else if (col.tag == "Enemy")
            {
                Enemy monster = col.GetComponent<Enemy>();

                // Health is added only if the monster is not dead. A dead monster returns early,
                // so the food is neither respawned nor hidden and no events fire.
                AddsHP = (int)(monster.GetHealth() * RemoteSettingHelper.Link.GetPercentHPperFood() / 100f + RemoteSettingHelper.Link.GetStaticHPperFood());

                if (monster.MonsterStatus == Monster.eMonsterStatus.Death)
                {
                    return;
                }
                
                monster.AddHealth(AddsHP);
                monster.OnEatFood(col.gameObject);

            }
            else if(col.tag != "Slider")
            {
                return;
            }

            RespawnOrHideFood();
            Delegates.OnGoalWasDestroyed(this, null);
            DelegatesManager.OnMonsterEatFood(this);
        }
    }


    private void RespawnOrHideFood()
    {
        // Standard food is recycled by moving the same object through Spawn. Other types are
        // deactivated and are not respawned here.
        if (FoodType == FoodManager.fType.Standart)
        {
            Spawn();
        }
        else
        {
            this.gameObject.SetActive(false);
        }
    }

    public Vector3 GetPosition()
    {
        return this.transform.position;
    }

    public GameObject GetGameObject()
    {
        return this.gameObject;
    }
}
