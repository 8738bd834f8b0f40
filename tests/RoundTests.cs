/*
 * Drives whole rounds through an engine host and checks the scene after each step. Each test seeds
 * Unity's random generator, zeroes the joystick axes and starts a round from a menu button. It
 * then advances frames and reads live state through the static helpers at the top. Those helpers
 * re-query the scene, the player's data and PlayerPrefs on every use. The tests' own comments
 * equate 50 frames with one second (Frames(50) "one second", Frames(1500) "30 s"), and the frame
 * counts below are read that way. PlayerPrefs that a round reads at start must be written after
 * Open and before the Play click.
 */
using System;
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using Mode = GameMode.eGameMode;
using Object = UnityEngine.Object;

// Issue 7: a round in "Game".
public class RoundTests
{
    /// <summary>
    /// FindGameObjectWithTag only returns active objects, so tests copy the player into a local
    /// before it may be deactivated and keep using that reference afterwards.
    /// </summary>
    static Player P => GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    /// <summary>
    /// Rebuilt on each read and holding only active Enemy objects, so a bot that has been switched
    /// off drops out and indexes into Bots can point at a different bot afterwards.
    /// </summary>
    static Enemy[] Bots => Object.FindObjectsOfType<Enemy>();
    static GameObject Go(string path) => EngineHost.Find(path);
    static void Frames(int n) => EngineHost.RunFrames(n);
    /// <summary>
    /// The extra frame lets the contact handlers and anything they start in that frame run before
    /// the caller asserts.
    /// </summary>
    static void Touch(GameObject a, GameObject b) { EngineHost.Touch(a, b); Frames(1); }
    /// <summary>
    /// Total DNA from the player's data, unlike Round, which is the per-round counter kept in
    /// PlayerPrefs; in Classic a bite leaves the first at 0 and raises the second by 1.
    /// </summary>
    static int DNA => P.PlayerData.GetPlayerDNA();
    static int Round => PlayerPrefs.GetInt("Data_GotDNAperRound");
    /// <summary>
    /// Reads the clip assigned to the sound source, so it names the last sound started rather than
    /// proving it is still playing.
    /// </summary>
    static string Sound => AudioManager.Link.sourceSound.clip.name;
    static Food StandardFood => FoodManager.Link.GetStandartFood()[0].GetComponent<Food>();
    /// <summary>
    /// Offsets only on the ground plane; the y of from is kept as it is.
    /// </summary>
    static Vector3 At(Vector3 from, float x, float z) => from + new Vector3(x, 0, z);

    // The on-screen joystick's axis (the registry outlives a test: every round starts them at 0).
    static void Axis(string name, float v) => CnInputManager.RegisterVirtualAxis(new VirtualAxis(name) { Value = v });

    // The menu, seeded, the joystick at rest.
    static void Open(int seed = 1)
    {
        Scene.Open();
        // The fixed seed makes food placement, bot levels and buff picks repeat from run to run,
        // so counts such as "more than 80 distinct food spots" are stable.
        UnityEngine.Random.InitState(seed);
        // Reset after the scene opens, because a value a previous test left registered would
        // otherwise keep steering the player.
        Axis("Horizontal", 0); Axis("Vertical", 0);
    }

    // A round as the menu starts one: Play (the default mode) or a mode's button and its loading countdown.
    static void Play(Mode mode = Mode.Single, int seed = 1)
    {
        Open(seed);
        // Single goes through the main Play button; any other mode goes through the mode menu,
        // whose countdown is waited out frame by frame until the "Game" scene is active.
        if (mode == Mode.Single) Scene.Get<MI_MenuMain>("Canvas/MainMenu").ClickOnPlay();
        else Scene.Get<MI_MenuGameMode>("Canvas/GameMode").ChooseGameMode(mode.ToString());
        while (SceneManager.GetActiveScene().name != "Game") Frames(1);
        // Gives the round the same two start-up frames that the tests clicking Play directly also
        // wait.
        Frames(2);
    }

    // A bot placed off the player's reach but inside the satellite's area (the satellite flies at the player's side).
    static Enemy BotBesideSatellite()
    {
        var bot = Bots[0];
        // Places the bot at offset (5, -5) from the player, the side the satellite test finds the
        // satellite on, so it is the satellite's nearest target.
        bot.transform.position = At(P.GetPosition(), 5, -5);
        return bot;
    }

    /// <summary>
    /// Checks the game status, the end panel's visibility and its message text, in that order.
    /// </summary>
    static void Ended(string message)
    {
        Assert.Equal(GameManager.eGameStatus.End, GameManager.Link.GetGameStatus());
        Assert.True(Go("Canvas/EndRound").activeSelf);
        Assert.Equal(message, Go("Canvas/EndRound/Message").GetComponent<UnityEngine.UI.Text>().text);
    }

    /// <summary>
    /// Seed 2 and the saved look are set between Open and the click so that round start reads them;
    /// body index 1 is expected as mesh "Body_Organic_Type1_1", and weapon type Fun with view 2 as
    /// "Fun_2".
    /// </summary>
    [Fact]
    public void RoundStartPicksAMapSpawnsThePlayerInItsSavedLookBotsAndFoodAndPlaysItsMusic()
    {
        Open(2);
        PlayerPrefs.SetInt("Data_Skin_Body_Index", 1);
        PlayerPrefs.SetInt("Weapon_SelectedType", (int)Weapons.WeaponsManager.eType.Fun);
        PlayerPrefs.SetInt("Weapon_SelectedView", 2);
        Scene.Get<MI_MenuMain>("Canvas/MainMenu").ClickOnPlay();
        Frames(2);

        var maps = MapManager.Link.GameMap;
        // Exactly one map object is active, and the next line requires it to be the one at MapID.
        Assert.Single(maps, m => m.activeSelf);
        Assert.True(maps[MapManager.Link.MapID].activeSelf);
        var p = P;
        var spawns = GameObject.FindGameObjectsWithTag("SpawnPoint").Select(s => s.transform.position).ToList();
        // Exact Vector3 equality: the player must stand on a spawn point, not merely near one.
        Assert.Contains(p.GetPosition(), spawns);
        Assert.Equal(p.GetMaxHealth(), p.GetHealth());
        Assert.Equal("Body_Organic_Type1_1", Go("Player/Body").GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
        Assert.Equal("Fun_2", Go("Player/Weapon").GetComponent<SkinnedMeshRenderer>().sharedMesh.name);
        Assert.All(PlayerQuest.Link.PoolFirstPlatforms, q => Assert.True(q.activeSelf));   // OnNewGameStarted

        Assert.Equal(GameConstants.GameMode_CountBot(Mode.Single), Bots.Length);
        Assert.All(Bots, b => Assert.Contains(b.GetPosition(), spawns));
        // Bots also use the spawn points but must keep at least the configured distance from the
        // player's spawn.
        Assert.All(Bots, b => Assert.True(Vector3.Distance(b.GetPosition(), p.GetPosition()) >= GameConstants.DistanceEnemySpawnRegardingPlayer));
        Assert.All(Bots, b => Assert.Equal(b.GetMaxHealth(), b.GetHealth()));

        var food = FoodManager.Link.GetStandartFood();
        Assert.Equal(90, food.Count);                                   // remote AmountOfFood
        // Half sizes of the chosen map, so food must lie strictly inside a rectangle centred on
        // the origin.
        float w = GameConstants.fieldWidth[MapManager.Link.MapID] / 2f, h = GameConstants.fieldHeight[MapManager.Link.MapID] / 2f;
        Assert.All(food, f => Assert.True(f.activeSelf && Math.Abs(f.transform.position.x) < w && Math.Abs(f.transform.position.z) < h));
        // More than 80 distinct positions among 90 pieces allows a few pieces to share a spot
        // while still catching food stacked in one place.
        Assert.True(food.Select(f => f.transform.position).Distinct().Count() > 80);

        var cam = Go("Camera").transform.position;
        // The camera keeps its own height, sits on the player's x and trails 12 units behind on z.
        Assert.Equal(new Vector3(p.GetPosition().x, cam.y, p.GetPosition().z - 12), cam);
        Assert.Equal("BackGame", AudioManager.Link.sourceBackground.clip.name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Each row gives the bot count, the sand worm count and whether every first quest platform is
    /// shown; only Single shows the quest, and Survive has both more bots (12) and more worms (4).
    /// </summary>
    [Theory]
    [InlineData(Mode.Single, 10, 2, true)]
    [InlineData(Mode.Survive, 12, 4, false)]
    [InlineData(Mode.Scavenger, 10, 2, false)]
    public void TheModeSetsTheBotsTheWormsAndTheQuest(Mode mode, int bots, int worms, bool quest)
    {
        Play(mode);
        Assert.Equal(mode, GameMode.Link.GetGameMode());
        Assert.Equal(bots, Bots.Length);
        Assert.Equal(worms, Object.FindObjectsOfType<SandWorm>().Length);
        Assert.Equal(quest, PlayerQuest.Link.PoolFirstPlatforms.All(q => q.activeSelf));
    }

    /// <summary>
    /// The distance counter is read before moving because PlayerPrefs persist, so only the
    /// difference is tested.
    /// </summary>
    [Fact]
    public void TheJoystickWalksThePlayerAtItsSpeedWithItsLegsAndCountsTheWalk()
    {
        Play();
        var p = P;
        var start = p.GetPosition();
        float walked = PlayerPrefs.GetFloat("TraveledDist");
        Axis("Vertical", -1);
        Frames(50);
        Assert.True(p.animator.GetBool("isMoved"));
        // The animator's planar velocity must have length 1 to three decimals while the stick is
        // fully pushed.
        Assert.Equal(1f, new Vector2(p.animator.GetFloat("VelocityX"), p.animator.GetFloat("VelocityZ")).magnitude, 3);
        Axis("Vertical", 0);
        Frames(1);
        // Releasing the stick clears isMoved within a single frame.
        Assert.False(p.animator.GetBool("isMoved"));
        // Fifty frames held makes one second, so the distance covered must equal the speed to two
        // decimals.
        Assert.Equal(p.GetActualSpeed(), Vector3.Distance(start, p.GetPosition()), 2);     // one second
        Assert.Equal(p.GetActualSpeed(), PlayerPrefs.GetFloat("TraveledDist") - walked, 2);
    }

    /// <summary>
    /// Speed is 7 plus 0.15 per improve point plus 0.07 per impact point of the hind limbs and the
    /// weapon; for example 2 points give 7 + 0.3 = 7.3, and weapon type 2 view 1 with ImpactOnSpeed
    /// 1 gives 7 + 0.07 = 7.07.
    /// </summary>
    [Theory]
    [InlineData(0, 0, 0, 0, 7f)]
    [InlineData(2, 0, 0, 0, 7.3f)]    // 0.15 per improve point
    [InlineData(0, 1, 0, 0, 7.14f)]   // hind limbs 1: SpeedImpact 2, 0.07 each
    [InlineData(0, 0, 2, 1, 7.07f)]   // Stick 1: ImpactOnSpeed 1
    public void SpeedAddsImprovePointsSkinAndWeapon(int points, int hind, int weapon, int view, float speed)
    {
        Open();
        PlayerPrefs.SetInt("Data_Improve_Speed", points);
        PlayerPrefs.SetInt("Data_Skin_HindLimbs_Index", hind);
        PlayerPrefs.SetInt("Weapon_SelectedType", weapon);
        PlayerPrefs.SetInt("Weapon_SelectedView", view);
        Scene.Get<MI_MenuMain>("Canvas/MainMenu").ClickOnPlay();
        Frames(2);
        Assert.Equal(speed, P.GetActualSpeed(), 3);
    }

    [Fact]
    public void FrozenMonstersStandStill()
    {
        Play();
        var p = P;
        var bot = Bots[0];
        // Freezing is set straight on the player, and ten frames of full stick must leave its
        // position unchanged.
        p.MonsterFreeze = FreezeStatus.StatusType.Freezed;
        var start = p.GetPosition();
        Axis("Horizontal", 1);
        Frames(10);
        Axis("Horizontal", 0);
        Assert.Equal(start, p.GetPosition());

        // From here the player stays frozen at start, so the bot placed 4 units behind it has a
        // fixed target once it may move.
        DelegatesManager.OnEnemyFreeze();
        bot.transform.position = At(start, 0, -4);                      // within its reach
        Frames(100);
        // After 100 frames (two seconds) the frozen bot is still exactly where it was put.
        Assert.Equal(At(start, 0, -4), bot.GetPosition());
        Frames(200);                                                     // FreezeDuration 5 s is over
        // After 300 frames in all the freeze is over and the bot has closed to within 3 units of
        // the player.
        Assert.True(Vector3.Distance(bot.GetPosition(), start) < 3);
    }

    [Fact]
    public void EatingFoodGivesDNAAndHealthAndTheFoodComesBackElsewhere()
    {
        Play();
        var p = P;
        p.SetHealth(50);
        var food = StandardFood;
        var was = food.transform.position;
        // The counter is attached only around the one touch and then removed, so the static
        // delegate does not keep calling it in later tests.
        int eaten = 0;
        Action count = () => eaten++;
        DelegatesManager.OnPlayerEatFood += count;
        Touch(food.gameObject, p.gameObject);
        DelegatesManager.OnPlayerEatFood -= count;

        // DNA and the per-round counter both rise by 1 because this is the default mode; health
        // going from 50 to 60 is the food's heal.
        Assert.Equal(1, DNA);
        Assert.Equal(1, Round);
        Assert.Equal(60f, p.GetHealth());           // Food_PercentHP 10, Food_StaticHP 5
        Assert.Equal(1, eaten);
        Assert.Equal("Eat", Sound);
        Assert.True(EffectsManager.Link.EatFoodEffect.isPlaying);
        // Standard food is not used up: it stays active and is moved, which the next assert checks
        // against its old spot.
        Assert.True(food.gameObject.activeSelf);
        Assert.NotEqual(was, food.transform.position);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Rows multiply DNA by two for the buff and again for the ability (1, 2, 2, 4 in Single);
    /// Classic pays no DNA per bite but still counts the round, and Scavenger remains pay 5 of
    /// their 10 unless the buff doubles them back.
    /// </summary>
    [Theory]
    [InlineData(Mode.Single, false, false, false, 1, 1)]
    [InlineData(Mode.Single, false, true, false, 2, 2)]
    [InlineData(Mode.Single, false, false, true, 2, 2)]
    [InlineData(Mode.Single, false, true, true, 4, 4)]
    [InlineData(Mode.Classic, false, false, false, 0, 1)]
    [InlineData(Mode.Classic, true, false, false, 0, 10)]
    [InlineData(Mode.Scavenger, true, false, false, 0, 5)]             // remains give half
    [InlineData(Mode.Scavenger, true, true, false, 0, 10)]
    public void FoodDNAFollowsTheModeTheBuffAndTheAbility(Mode mode, bool remains, bool buff, bool ability, int dna, int round)
    {
        Play(mode);
        var p = P;
        // The Double_DNA ability is marked available first, so that clicking the ability button
        // can switch it on.
        p.Abilities.AbilityStatus[(int)Abilities.eType.Double_DNA] = 1;
        // A duration of -1 is passed for the buff, and these rows expect it to be active for the
        // touch that follows.
        if (buff) p.Buffs.ActivateBuff((int)Buffs.eType.DoubleDNA, -1);
        if (ability) Scene.Get<AbilityButton>("Canvas/Ability").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Food food = StandardFood;
        if (remains)
        {
            FoodManager.Link.SpawnMonsterRemains(Vector3.zero, 0);          // AddsDNA 10
            food = FoodManager.Link.GetMonsterRemainsFood().First(f => f.activeSelf).GetComponent<Food>();
        }
        int before = DNA;
        Touch(food.gameObject, p.gameObject);
        Assert.Equal(dna, DNA - before);
        Assert.Equal(round, Round);
        // Remains are used up by eating, while standard food stays active because it is moved
        // rather than removed.
        Assert.Equal(!remains, food.gameObject.activeSelf);
    }

    [Fact]
    public void BotsEatTooCemeteriesRefillAndRemainsDropWhereAMonsterDies()
    {
        Play();
        var bot = Bots[0];
        bot.SetHealth(50);
        var food = StandardFood;
        Touch(food.gameObject, bot.gameObject);
        // A bot heals from food by the same 50 to 60 step as the player.
        Assert.Equal(60f, bot.GetHealth());
        bot.MonsterStatus = Monster.eMonsterStatus.Death;                // a dead bot leaves the food
        var at = food.transform.position;
        Touch(food.gameObject, bot.gameObject);
        // Once the bot's status is Death, touching food leaves the food where it was.
        Assert.Equal(at, food.transform.position);

        foreach (var zone in TrapsManager.Link.PoolDebuffDamage)
        {
            Assert.Equal(10, zone.FoodInZone.Count);                       // AmountOfCemeteryFoodOnOneCem
            Assert.All(zone.FoodInZone, f => Assert.True(f.gameObject.activeSelf && Vector3.Distance(f.transform.position, zone.transform.position) < 6));
        }
        var cemetery = TrapsManager.Link.PoolDebuffDamage[0];
        var grave = cemetery.FoodInZone[0];
        // A cemetery piece, unlike standard food, is switched off and leaves its zone's list until
        // the refill puts it back.
        Touch(grave.gameObject, P.gameObject);
        Assert.False(grave.gameObject.activeSelf);
        Assert.Equal(9, cemetery.FoodInZone.Count);
        // 260 frames are 5.2 seconds, just past the 5-second respawn time.
        Frames(260);                                                      // RespawnFoodTime 5 s
        Assert.Equal(10, cemetery.FoodInZone.Count);

        var other = Bots[1];
        var dies = other.GetPosition();
        // A large hit with no damage source; after 30 frames the bot must be gone and exactly one
        // remains piece active.
        other.TakeDamage(1000, null);
        Frames(30);
        Assert.False(other.gameObject.activeSelf);
        var dropped = FoodManager.Link.GetMonsterRemainsFood().Single(f => f.activeSelf);
        // Dropped remains carry 10 DNA plus the dead bot's level.
        Assert.Equal(10 + other.Level, dropped.GetComponent<Food>().AddsDNA);
        Assert.True(Vector3.Distance(dropped.transform.position, dies) <= 4.1f);   // thrown 3 units on an arc
    }

    [Fact]
    public void TheQuestChainRunsFivePlatformsThenFreezesBotsAndComesBackAfterItsDelay()
    {
        Play();
        var p = P;
        var q = PlayerQuest.Link;
        // Index 2 of the quest platforms is not shown yet, so touching it must change nothing.
        Touch(q.PoolQuestPlatforms[2], p.gameObject);                    // hidden: no contact
        Assert.All(q.PoolFirstPlatforms, f => Assert.True(f.activeSelf));
        // Touching any one first platform hides all of them and starts the chain at quest platform
        // 0.
        Touch(q.PoolFirstPlatforms[1], p.gameObject);
        Assert.All(q.PoolFirstPlatforms, f => Assert.False(f.activeSelf));
        for (int stage = 1; stage <= 4; stage++)
        {
            var platform = q.PoolQuestPlatforms[stage - 1];
            Assert.Single(q.PoolQuestPlatforms, x => x.activeSelf);
            Assert.True(platform.activeSelf);
            // Trace of the payments: the first platform gives 1 × AddMoneyForQuest, quest
            // platforms 0 to 2 raise it to 2, 3 and 4 ×, and platform 3 adds only the finishing
            // reward, checked after the loop.
            Assert.Equal(stage * GameConstants.AddMoneyForQuest, DNA);
            var arrow = q.PlayerArrow.transform;
            var to = platform.transform.position - p.GetPosition();
            Assert.True(q.PlayerArrow.activeSelf);
            Assert.Equal(p.GetPosition(), arrow.position);
            // The arrow sits on the player, and its local right axis must point within one degree
            // of the flat direction to the current platform.
            Assert.True(Vector3.Angle(arrow.rotation * Vector3.right, new Vector3(to.x, 0, to.z)) < 1);
            Touch(platform, p.gameObject);
        }
        Assert.Equal(4 * GameConstants.AddMoneyForQuest + GameConstants.RewardForFinishQuest, DNA);
        Assert.Equal(1, p.PlayerData.GetPlayerLVLPoints());
        Assert.Equal("QuestCompleted", Sound);
        Assert.True(Go("VisualCurrency/IconLVL").activeSelf);
        Assert.False(q.PlayerArrow.activeSelf);
        Assert.False(q.IsQuestActive());
        // Finishing the quest freezes every active bot.
        Assert.All(Bots, b => Assert.Equal(FreezeStatus.StatusType.Freezed, b.MonsterFreeze));
        Assert.Equal(1, p.AchievementData.GetProgress(Achievement.eType.Executor));

        // The platforms stay hidden through 119 frames stepped at 1f and are back after 2 more, so
        // the return delay falls between those two checks.
        EngineHost.RunFrames(119, 1f);
        Assert.DoesNotContain(q.PoolFirstPlatforms, f => f.activeSelf);
        EngineHost.RunFrames(2, 1f);
        Assert.All(q.PoolFirstPlatforms, f => Assert.True(f.activeSelf));
    }

    [Fact]
    public void TheBuffRockGivesOneOfFiveBuffsAndReloads()
    {
        Play();
        var p = P;
        var rock = Go("Traps/BuffRock").GetComponent<TrapBuffRock>();
        // Every buff type in the enum, used both to check that exactly one is active and to record
        // which one was given.
        var buffs = (Buffs.eType[])Enum.GetValues(typeof(Buffs.eType));
        int used = 0;
        // Counts goal-destroyed events for this rock only; the handler is removed after the
        // player's touch so later touches are not counted.
        Action<SporeAI.IGoalObject, object> count = (g, o) => { if (ReferenceEquals(g, rock)) used++; };
        SporeAI.Delegates.OnGoalWasDestroyed += count;
        Touch(rock.gameObject, Go("Obstacle"));                           // a wall leaves it active and tells no bot
        Assert.True(rock.isActive);
        Assert.Equal(0, used);
        Touch(rock.gameObject, p.gameObject);
        SporeAI.Delegates.OnGoalWasDestroyed -= count;
        Assert.Equal(1, used);
        Assert.Single(buffs, b => p.Buffs.IsBuffActive(b));
        Assert.Equal(GameConstants.defaultBuffBonusDNA, DNA);
        Assert.Equal(1, p.AchievementData.GetProgress(Achievement.eType.Mason));
        Assert.Equal("TakeBuff", Sound);
        Assert.False(rock.isActive);
        Assert.False(Go("Traps/BuffRock/Particle").activeSelf);
        // While reloading, a second touch neither pays DNA nor gives a buff.
        Touch(rock.gameObject, p.gameObject);                             // reloading: nothing
        Assert.Equal(GameConstants.defaultBuffBonusDNA, DNA);

        // 1500 frames are the 30-second reload, after which the rock and its particle are active
        // again.
        Frames(1500);                                                     // BuffRock_ReloadTime 30 s
        Assert.True(rock.isActive);
        Assert.True(Go("Traps/BuffRock/Particle").activeSelf);
        // A bot's touch uses the rock up, but the next assert finds no buff on the bot.
        Touch(rock.gameObject, Bots[0].gameObject);                       // a bot uses it up, no buff
        Assert.False(rock.isActive);
        Assert.DoesNotContain(buffs, b => Bots[0].Buffs.IsBuffActive(b));

        var seen = new bool[buffs.Length];
        // Each pass re-arms the rock and clears the player's buffs, so exactly one new buff is
        // found; over 60 seeded draws every one of the five types has to appear.
        for (int i = 0; i < 60; i++)
        {
            rock.Spawn();
            p.Buffs.DeActivateAllBuffs();
            Touch(rock.gameObject, p.gameObject);
            seen[Array.FindIndex(buffs, b => p.Buffs.IsBuffActive(b))] = true;
        }
        Assert.All(seen, Assert.True);
    }

    [Fact]
    public void TheDeathBallRollsBouncesOffBordersAndKillsAMonster()
    {
        Play();
        var ball = Go("Traps/DeathBall");
        var death = ball.GetComponent<TrapDeathBall>();
        var from = ball.transform.position;
        Frames(50);
        var moved = ball.transform.position - from;
        // After 50 frames (one second) the ball has moved 8 times the length of its direction
        // vector, within one decimal, and within one degree of that direction.
        Assert.Equal(8 * death._Direction.magnitude, moved.magnitude, 1);  // 8 units a second along its direction
        Assert.True(Vector3.Angle(moved, death._Direction) < 1);
        var dir = death._Direction;
        // Hitting the map's first border must change the direction vector.
        Touch(ball, Go("Map" + MapManager.Link.MapID + "/Border0"));
        Assert.NotEqual(dir, death._Direction);

        var bot = Bots[0];
        Touch(ball, bot.gameObject);
        // A bot hit by the ball is switched off and leaves exactly one piece of remains.
        Assert.False(bot.gameObject.activeSelf);
        Assert.Single(FoodManager.Link.GetMonsterRemainsFood(), f => f.activeSelf);
    }

    [Theory]
    [InlineData("Slider")]
    [InlineData("Runner")]
    [InlineData("Beetle")]
    public void TheDeathBallKillsWalkingFoodIntoRemains(string name)
    {
        Play();
        var walker = Go("WalkingFood/" + name);
        Touch(Go("Traps/DeathBall"), walker);
        Assert.False(walker.activeSelf);
        var remains = FoodManager.Link.GetMonsterRemainsFood().Single(f => f.activeSelf);
        // The remains appear exactly one unit along x from where the walking food stood when it
        // was killed.
        Assert.Equal(walker.transform.position + new Vector3(1, 0, 0), remains.transform.position);
    }

    [Fact]
    public void TheSatelliteFliesBesideThePlayerAndHitsTheNearestBotForItsShareThenReloads()
    {
        Play();
        var p = P;
        var sat = Object.FindObjectOfType<Satellites.Handler>();
        Frames(100);
        // Angle 150° with sin for x and cos for z puts the satellite about (2, -3.46) from the
        // player at radius 4, at the height of offsetAboveMonster.
        var side = At(p.GetPosition(), 4 * Mathf.Sin(150 * Mathf.Deg2Rad), 4 * Mathf.Cos(150 * Mathf.Deg2Rad));
        side.y = Satellites.Handler.offsetAboveMonster;
        Assert.True(Vector3.Distance(side, sat.transform.position) < 0.2f);

        var bot = BotBesideSatellite();
        // One satellite hit takes 10 % of the player's improved damage.
        float hit = p.GetDamageFromImprove() * 0.1f;                      // Damage 10 %
        Frames(350);                                                      // the first reload is 10 s
        // 450 frames after the start, nine seconds, the bot is still untouched.
        Assert.Equal(100, bot.GetHealth());
        Frames(150);
        // By 600 frames, twelve seconds, one hit has landed and effect 0 plays on the bot.
        Assert.Equal(100 - hit, bot.GetHealth(), 3);
        Assert.True(Vector3.Distance(EffectsManager.Link.Effects[0].transform.position, bot.GetPosition()) < 0.01f);
        Frames(400);
        // Four hundred frames after the first hit was seen there is still only one hit; the second
        // arrives within the next 150 frames.
        Assert.Equal(100 - hit, bot.GetHealth(), 3);
        Frames(150);
        Assert.Equal(100 - 2 * hit, bot.GetHealth(), 3);
    }

    [Fact]
    public void BotsChaseAndHitThePlayerInReachAndLetItGoOutOfTheirZone()
    {
        Play();
        var p = P;
        var bot = Bots[0];
        // The player is put 5 units from the bot, inside its reach, and 100 frames later the bot
        // must stand within 2.5 units and have hurt it.
        p.transform.position = At(bot.GetPosition(), 0, 5);
        Frames(100);
        Assert.True(Vector3.Distance(bot.GetPosition(), p.GetPosition()) <= 2.5f);
        Assert.True(p.GetHealth() < p.GetMaxHealth());
        // The Masochist progress equals the health lost, and the bar's fill equals health over
        // maximum health.
        Assert.Equal(p.GetMaxHealth() - p.GetHealth(), p.AchievementData.GetProgress(Achievement.eType.Masochist));   // OnMonsterTakeDamage
        Assert.Equal(p.GetHealth() / p.GetMaxHealth(), p.StatusBar.HealthBarFill.FillAmount, 3);
        Assert.Equal("Bot", bot.StatusBar.NickName.text);
        // The bot's status bar floats exactly 3 units above it.
        Assert.Equal(bot.GetPosition() + Vector3.up * 3, bot.StatusBar.transform.position);

        // Thirty units away the player is outside the bot's zone; 30 frames let the bot stop, and
        // it must then stay put for 50 frames with isMoved cleared.
        p.transform.position = At(bot.GetPosition(), 0, 30);
        Frames(30);
        var left = bot.GetPosition();
        Frames(50);
        Assert.Equal(left, bot.GetPosition());
        Assert.False(bot.animator.GetBool("isMoved"));
    }

    [Fact]
    public void KillingABotWithTheSatelliteGivesExperienceByItsLevelAndTheSatelliteGoesOnToALiveBot()
    {
        Play();
        var p = P;
        var bot = BotBesideSatellite();
        var next = Bots[1];
        // The second bot is put further out at (8, -5), so the satellite reaches it only after the
        // first bot dies.
        next.transform.position = At(p.GetPosition(), 8, -5);
        // Experience is set so that the kill reward lands exactly on the amount needed for level
        // 1, which the test reads as reaching level 2.
        PlayerPrefs.SetInt("Data_Exp", p.GetNeedExpForLevel(1) - GameConstants.ExpForKillEnemy(bot.Level, 1));
        bot.SetHealth(1);
        var dies = bot.GetPosition();
        // Waits at most 700 frames for the bot to be switched off, leaving early once it is.
        for (int i = 0; i < 700 && bot.gameObject.activeSelf; i++) Frames(1);

        Assert.False(bot.gameObject.activeSelf);
        Assert.Equal(Monster.eMonsterStatus.Death, bot.MonsterStatus);
        Assert.Equal(2, p.GetPlayerLevel());
        Assert.Equal(1, p.PlayerData.GetPlayerLVLPoints());
        Assert.True(Go("VisualCurrency/IconLVL").activeSelf);
        Assert.Equal("LevelUP", Sound);
        // The analytics log must hold a level_up event whose level is 2.
        Assert.Contains(Firebase.Analytics.FirebaseAnalytics.Logged, e => e.StartsWith("level_up(level=2"));
        Assert.True(Vector3.Distance(FoodManager.Link.GetMonsterRemainsFood().Single(f => f.activeSelf).transform.position, dies) < 4.1f);
        Assert.Equal(1, p.AchievementData.GetProgress(Achievement.eType.Exterminator));

        // Waits up to 700 frames for the second bot to lose health from the satellite's next hit.
        for (int i = 0; i < 700 && next.GetHealth() == next.GetMaxHealth(); i++) Frames(1);   // the next reload
        Assert.True(next.GetHealth() < next.GetMaxHealth());
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// Experience set to the amount needed for level n gives player level n + 1 (as in the
    /// satellite test), so level 0 gives 1 and bots in 1..3, clamped from -1, and level 4 gives 5
    /// and bots in 3..7.
    /// </summary>
    [Theory]
    [InlineData(0, 1, 3)]
    [InlineData(4, 3, 7)]
    public void BotsSpawnWithinTwoLevelsOfThePlayerAndNeverBelowOne(int playerLevel, int lowest, int highest)
    {
        Open();
        PlayerPrefs.SetInt("Data_Exp", P.GetNeedExpForLevel(playerLevel));
        Scene.Get<MI_MenuMain>("Canvas/MainMenu").ClickOnPlay();
        Frames(2);
        var levels = Bots.Select(b => b.Level).ToList();
        Assert.All(levels, l => Assert.InRange(l, lowest, highest));
        // More than one distinct level shows that bots are spread over the range rather than all
        // given one level.
        Assert.True(levels.Distinct().Count() > 1);
    }

    [Fact]
    public void ThePlayersDeathEndsTheRoundAndItsButtonLeadsBackToTheMenu()
    {
        Play();
        var p = P;
        // One bite first, so that the end message and the saved DNA have one DNA to report.
        Touch(StandardFood.gameObject, p.gameObject);
        Touch(Go("Traps/DeathBall"), p.gameObject);
        Ended("Spike garbage has killed you! You get 1 DNA");
        Assert.False(p.gameObject.activeSelf);
        // Data_DNA already holds the 1 DNA, because the default mode paid the bite when it was
        // eaten.
        Assert.Equal(1, PlayerPrefs.GetInt("Data_DNA"));                 // the default mode paid each bite

        // The Back button leads to the "Menu" scene after one frame.
        Go("Canvas/EndRound/Back").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        Frames(1);
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        Assert.Empty(EngineHost.Errors);
    }

    /// <summary>
    /// The end message says 1 DNA in both rows; Single already paid it at the bite, so the worm
    /// adds 0, while Classic, which pays no DNA per bite, credits it at the end.
    /// </summary>
    [Theory]
    [InlineData(Mode.Single, 0)]
    [InlineData(Mode.Classic, 1)]
    public void TheWormEatsThePlayerAndTheModeSaysWhatTheRoundPays(Mode mode, int credit)
    {
        Play(mode);
        var p = P;
        Touch(StandardFood.gameObject, p.gameObject);
        int before = DNA;
        Touch(Object.FindObjectOfType<SandWorm>().gameObject, p.gameObject);
        Ended("Sand worm has killed you! You get 1 DNA");
        Assert.Equal("EatenByWorm", Sound);
        Assert.Equal(credit, p.PlayerData.GetPlayerDNA() - before);
        Assert.Equal(1, p.AchievementData.GetProgress(Achievement.eType.Victim_of_firework));
    }

    /// <summary>
    /// Both timed modes are still running after 59 frames stepped at 1f and have ended after 2
    /// more; the one bite taken before shows up as 1 DNA.
    /// </summary>
    [Theory]
    [InlineData(Mode.Survive, "You survived! You get 1 DNA")]
    [InlineData(Mode.Scavenger, "Time is over! You get 1 DNA")]
    public void TimedModesEndWhenTheirTimeRunsOut(Mode mode, string message)
    {
        Play(mode);
        Touch(StandardFood.gameObject, P.gameObject);
        EngineHost.RunFrames(59, 1f);
        Assert.Equal(GameManager.eGameStatus.Game, GameManager.Link.GetGameStatus());
        EngineHost.RunFrames(2, 1f);
        Ended(message);
        Assert.Equal(1, P.PlayerData.GetPlayerDNA());
    }

    [Fact]
    public void ScavengerIsWonAtItsDNATargetAndPaysTwice()
    {
        Play(Mode.Scavenger);
        // The DNA target is 100 at the player's current level.
        Assert.Equal(100, GameModeManager.Link.ActualNeedMoneyForWinScavengerMode());   // 100 a level
        // The per-round counter starts at 98, so the first bite reaches 99 and the round goes on,
        // and the second reaches 100 and wins.
        PlayerPrefs.SetInt("Data_GotDNAperRound", 98);
        Touch(StandardFood.gameObject, P.gameObject);
        Assert.Equal(GameManager.eGameStatus.Game, GameManager.Link.GetGameStatus());
        Touch(StandardFood.gameObject, P.gameObject);
        Ended("You win! You get 200 DNA");
        // The win pays double the round's 100, and the player's total ends at 200.
        Assert.Equal(200, P.PlayerData.GetPlayerDNA());
    }

    [Fact]
    public void ScavengerBringsTheDeadPlayerBackAfterItsRecoverTime()
    {
        Play(Mode.Scavenger);
        var p = P;
        // Moved well off its spawn, so being on a spawn point afterwards shows the respawn placed
        // the player again.
        p.transform.position = new Vector3(0, 0, -60);
        Touch(Go("Traps/DeathBall"), p.gameObject);
        Assert.False(p.gameObject.activeSelf);
        // In Scavenger the death does not end the round.
        Assert.Equal(GameManager.eGameStatus.Game, GameManager.Link.GetGameStatus());
        // Still dead 5 frames before the recover time runs out and back 5 frames after it, at full
        // health on a spawn point.
        Frames(GameConstants.ScavengerRecoverTime * 50 - 5);
        Assert.False(p.gameObject.activeSelf);
        Frames(10);
        Assert.True(p.gameObject.activeSelf);
        Assert.Equal(p.GetMaxHealth(), p.GetHealth());
        Assert.Contains(p.GetPosition(), GameObject.FindGameObjectsWithTag("SpawnPoint").Select(s => s.transform.position));
        Assert.Equal(1, p.AchievementData.GetProgress(Achievement.eType.Undying));
    }

    [Fact]
    public void RemoteBalanceIsReadAtStartAndOnEveryUpdate()
    {
        Play();
        var skin = PrefabsMonsterSkin.Link.Skin[0].TypeElement;
        // Values from the remote balance are already in place when the round has started.
        Assert.Equal(2000, skin[1].Body[1].CostDNA);                       // SkinParam_BodyCost, 5th value
        Assert.Equal(4, skin[0].HindLimbs[2].SpeedImpact);

        // Sends a remote update with new values for base speed, body health and the food
        // percentage, then checks that each was applied at once.
        Scene.UpdateRemote("Monster_BasicSpeed=9", "SkinParam_BodyHealth=1-2-3-4-5-6-7-8-9-10", "Food_PercentHP=20");

        Assert.Equal(9f, P.GetActualSpeed());
        // SelectMany flattens the bodies type by type in order, and the assert expects nine of
        // them, taking the first nine remote values in order.
        Assert.Equal(new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9 }, skin.SelectMany(t => t.Body).Select(e => e.MaxHealthImpact));
        Assert.Equal(20, RemoteSettingHelper.Link.GetPercentHPperFood());
        // The static HP per food was not part of the update, so it keeps 5.
        Assert.Equal(5, RemoteSettingHelper.Link.GetStaticHPperFood());
    }

    [Fact]
    public void AnObstacleBetweenTheCameraAndThePlayerTurnsSeeThroughAndBack()
    {
        Play();
        var obstacle = Go("Obstacle").GetComponent<MeshRenderer>();
        // The obstacle is see-through at the start of the round.
        Assert.Equal("Obstacle_Transperent", obstacle.material.name);
        Axis("Vertical", 1);
        // Thirty frames walking forward, then 10 more to settle, change the obstacle's material to
        // the opaque "Obstacle".
        Frames(30);
        Axis("Vertical", 0);
        Frames(10);
        Assert.Equal("Obstacle", obstacle.material.name);
        Axis("Vertical", -1);
        // Walking back the same way must restore the see-through material.
        Frames(30);
        Axis("Vertical", 0);
        Frames(10);
        Assert.Equal("Obstacle_Transperent", obstacle.material.name);
    }
}
