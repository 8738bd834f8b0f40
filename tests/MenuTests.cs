/*
 * Exercises the main menu, game-mode choice, recommendation popups, audio and Firebase analytics
 * through the handlers the scene wires. It then reads PlayerPrefs, object visibility,
 * AudioManager's two sources and the FirebaseAnalytics.Logged list. Click invokes a Button's
 * onClick found by hierarchy path and runs one frame. Shown uses activeInHierarchy, so an object
 * under a hidden parent counts as hidden. Each case opens its scene first; Reload restarts a scene
 * over the PlayerPrefs written so far, and PlayerKillsABot supplies the kills for the sound and
 * level-up checks.
 */
using System.Collections.Generic;
using System.Linq;
using Firebase.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Issue 4: main menu, game-mode choice, recommendations, offer wall, audio, analytics.
public class MenuTests
{
    static MI_MenuMain Main => MI_Menu.Link.Main;
    static AudioSource Music => AudioManager.Link.sourceBackground;
    static AudioSource Effect => AudioManager.Link.sourceSound;
    /// <summary>
    /// LastOrDefault gives null when nothing was logged, which the offer-wall and level-up checks
    /// compare against.
    /// </summary>
    static string LastEvent => FirebaseAnalytics.Logged.LastOrDefault();
    static bool Shown(string path) => EngineHost.Find(path).activeInHierarchy;

    // A button press as the Inspector wires it, then the frame the click takes.
    static void Click(string path)
    {
        EngineHost.Find(path).GetComponent<UnityEngine.UI.Button>().onClick.Invoke();
        EngineHost.RunFrames(1);
    }

    // The achievements screen's Back button: shows the main menu again.
    static void BackToMainMenu() => Click("Canvas/Achievements/ButBack");

    // Restarts the menu scene on the saved data written so far.
    static void Reload(string scene = "Menu")
    {
        SceneManager.LoadScene(scene);
        EngineHost.RunFrames(1);
    }

    // A kill of the player's: a living bot of the round takes a lethal hit from the player.
    static void PlayerKillsABot()
    {
        var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // The first active bot that is still alive is chosen, so repeated calls kill different
        // bots; First throws once none is left.
        GameObject.FindGameObjectsWithTag("Enemy").Where(e => e.activeInHierarchy).Select(e => e.GetComponent<Monster>())
            .First(m => m.MonsterStatus != Monster.eMonsterStatus.Death).TakeDamage(1e6f, player);
    }

    // ---- Job 1: main menu ----

    [Fact]
    public void MainMenuShowsItsStateAndItsButtonsWork()
    {
        Scene.Open();
        // A fresh scene starts with sound off: the sprite reads SoundOff and the menu music is
        // muted, though its clip is already set.
        Assert.True(Shown("Canvas/MainMenu"));
        Assert.True(Shown("Canvas/MainMenu/Tips"));
        Assert.True(Shown("World/Chest/Closed"));
        Assert.Equal("BackMenu", Music.clip.name);
        Assert.Equal("SoundOff", Main.imgSoundSpr.sprite.name);
        Assert.True(Music.mute);

        // The sound button unmutes both sources and saves Settings_Sound as 1.
        Click("Canvas/MainMenu/ButSound");
        Assert.Equal("SoundOn", Main.imgSoundSpr.sprite.name);
        Assert.False(Music.mute || Effect.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Settings_Sound"));

        // Cyrillic letters are dropped from the nickname, so "Мой_Bob" is saved as "_Bob".
        Main.inptInputName.text = "Мой_Bob";
        Main.ChangedNickName();
        Assert.Equal("_Bob", PlayerPrefs.GetString("Data_Name"));

        // Opening Contacts hides Settings. Rate and the Facebook link each open one URL and count
        // Critic and Socializer.
        Click("Canvas/MainMenu/ButtonsPanel/ButSettings");
        Click("Canvas/MainMenu/ButtonsPanel/Settings/ButRate");
        Click("Canvas/MainMenu/ButtonsPanel/ButContacts");
        Assert.False(Shown("Canvas/MainMenu/ButtonsPanel/Settings"));
        Click("Canvas/MainMenu/ButtonsPanel/Contacts/ButFacebook");
        Assert.Equal(2, Application.OpenedURLs.Count);
        Assert.Equal(1, PlayerPrefs.GetInt("Achiev_Critic"));
        Assert.Equal(1, PlayerPrefs.GetInt("Achiev_Socializer"));

        // The reward is due on a fresh scene, so its button swaps the main menu for the chest
        // screen.
        Click("Canvas/MainMenu/ButDailyReward");
        Assert.True(Shown("Canvas/OpenChest"));
        Assert.False(Shown("Canvas/MainMenu"));
    }

    [Theory]
    [InlineData("Мой_Bob", "_Bob", 120)]
    [InlineData("AбвГB", "AB", 120)]
    [InlineData("Привет", "", 200)]
    public void NicknameDropsCyrillicAndTheFieldFadesOnceSet(string typed, string saved, int alpha)
    {
        // Whatever is kept is written back into the field. Its alpha is 120/255 while a name
        // remains and 200/255 when none does, compared to three decimals.
        Scene.Open();
        Main.inptInputName.text = typed;
        Main.ChangedNickName();
        Assert.Equal(saved, PlayerPrefs.GetString("Data_Name"));
        Assert.Equal(saved, Main.inptInputName.text);
        Assert.Equal(alpha / 255f, Main.inptInputName.image.color.a, 3);
    }

    [Fact]
    public void TipsArrowHidesOnlyOnceEveryObjectWasClicked()
    {
        Scene.Open();
        // Only objects 0 to 2 are recorded; 3 and -1 save no key, so the arrow stays until object
        // 2 is clicked too.
        foreach (int i in new[] { 0, 1, 3, -1 }) Main.ClickOnSceneObject(i);
        // Back returns to the main menu, where the arrow is then checked.
        BackToMainMenu();
        Assert.True(Shown("Canvas/MainMenu/Tips"));
        Assert.False(PlayerPrefs.HasKey("ClickOnObj_3") || PlayerPrefs.HasKey("ClickOnObj_-1"));

        Main.ClickOnSceneObject(2);
        BackToMainMenu();
        Assert.False(Shown("Canvas/MainMenu/Tips"));
    }

    [Fact]
    public void SettingsAndContactsPanelsToggleAndReplaceEachOther()
    {
        Scene.Open();
        const string panel = "Canvas/MainMenu/ButtonsPanel/";
        // Each button toggles its own panel and closes the other one. Settings twice ends hidden,
        // Contacts then Settings leaves only Settings, and Contacts twice leaves neither.
        Click(panel + "ButSettings");
        Assert.True(Shown(panel + "Settings"));
        Click(panel + "ButSettings");
        Assert.False(Shown(panel + "Settings"));
        Click(panel + "ButContacts");
        Click(panel + "ButSettings");
        Assert.True(Shown(panel + "Settings"));
        Assert.False(Shown(panel + "Contacts"));
        Click(panel + "ButContacts");
        Click(panel + "ButContacts");
        Assert.False(Shown(panel + "Settings") || Shown(panel + "Contacts"));
    }

    [Fact]
    public void TakenDailyRewardShowsTheChestOpenAndItsButtonDoesNothing()
    {
        Scene.Open();
        // After ResetNextRewardTime and a return to the main menu, the world chest shows opened.
        // Its button then keeps the main menu up instead of opening the chest screen.
        DailyRewardController.Instance.ResetNextRewardTime();
        BackToMainMenu();
        Assert.True(Shown("World/Chest/Opened"));
        Assert.False(Shown("World/Chest/Closed"));

        Click("Canvas/MainMenu/ButDailyReward");
        Assert.True(Shown("Canvas/MainMenu"));
        Assert.False(Shown("Canvas/OpenChest"));
    }

    [Fact]
    public void OfferWallComesOnEveryFifthShowingOfTheMainMenu()
    {
        Scene.Open();                                   // showing 1
        var shownAt = new List<int>();
        for (int showing = 2; showing <= 10; showing++)
        {
            FirebaseAnalytics.Logged.Clear();
            // Each Back is one more showing. The wall appears on showings 5 and 10 only and logs
            // OfferWallShown() exactly then; the count is never saved under OfferWall_ShowFreq.
            BackToMainMenu();
            if (Shown("Canvas/OfferWall")) shownAt.Add(showing);
            Assert.Equal(Shown("Canvas/OfferWall") ? "OfferWallShown()" : null, LastEvent);
            MI_Menu.Link.OfferWall.Hide();
        }
        Assert.Equal(new[] { 5, 10 }, shownAt);
        Assert.False(PlayerPrefs.HasKey("OfferWall_ShowFreq"));
    }

    // Get pays the store's DNA video; Buy leaves the menu for the store's starter-pack tab (billing stays unpaid).
    [Fact]
    public void OfferWallGetPaysTheDnaVideoAndBuyOpensTheStarterPackTab()
    {
        Scene.Open();
        MI_Menu.Link.OfferWall.Show();
        // Get pays MaxRewardDNAForAds on top of zero DNA and closes the wall.
        Click("Canvas/OfferWall/ButGet");
        Assert.Contains("OfferWallClickOnGet()", FirebaseAnalytics.Logged);
        Assert.Equal(GameConstants.MaxRewardDNAForAds, PlayerPrefs.GetInt("Data_DNA"));
        Assert.False(Shown("Canvas/OfferWall"));

        MI_Menu.Link.OfferWall.Show();
        // Buy logs its event last and closes both the wall and the main menu, leaving the DNA
        // unchanged.
        Click("Canvas/OfferWall/ButBuy");
        Assert.Equal("OfferWallClickOnBuy()", LastEvent);
        Assert.False(Shown("Canvas/OfferWall"));
        Assert.False(Shown("Canvas/MainMenu"));
        Assert.True(Shown("Canvas/Store/InAppPurchase/Tabs/Currency/ButStarterPack"));
        Assert.Equal(GameConstants.MaxRewardDNAForAds, PlayerPrefs.GetInt("Data_DNA"));
    }

    // ---- Job 2: game-mode choice ----

    [Fact]
    public void ChosenGameModeIsKeptIntoTheRound()
    {
        Scene.Open();
        var mode = GameMode.Link;
        // Choosing logs the mode by name and shows the loading panel; the scene switch lands
        // between 45 and 105 frames.
        MI_Menu.Link.GameMode.ChooseGameMode("Survive");
        Assert.Equal("GameMode(PlayInGameMode=Survive)", LastEvent);
        Assert.True(Shown("Canvas/GameMode/Loading"));
        Assert.False(Shown("Canvas/MainMenu"));

        EngineHost.RunFrames(45);                       // the countdown takes 1 to 2 s
        Assert.Equal("Menu", SceneManager.GetActiveScene().name);
        EngineHost.RunFrames(60);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        // GameMode, AudioManager and Analytics each survive the load as a single object, and
        // GameMode is the very same instance. Survive's round has 12 active bots.
        Assert.Same(mode, Assert.Single(Object.FindObjectsOfType<GameMode>()));
        Assert.Single(Object.FindObjectsOfType<AudioManager>());
        Assert.Single(Object.FindObjectsOfType<Analytics>());
        Assert.Equal(GameMode.eGameMode.Survive, GameMode.Link.GetGameMode());
        Assert.Equal(12, GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.activeInHierarchy));
    }

    [Theory]
    [InlineData("Conquest")]
    [InlineData("classic")]
    [InlineData("")]
    public void UnknownModeKeepsTheModeButStillLoads(string unknown)
    {
        Scene.Open();
        // Scavenger is chosen first, so the unknown name has a known mode to leave in place. The
        // log still carries the name as typed, the empty one included.
        MI_Menu.Link.GameMode.ChooseGameMode("Scavenger");
        MI_Menu.Link.GameMode.ChooseGameMode(unknown);
        Assert.Equal("GameMode(PlayInGameMode=" + unknown + ")", LastEvent);
        EngineHost.RunFrames(105);
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(GameMode.eGameMode.Scavenger, GameMode.Link.GetGameMode());
    }

    [Fact]
    public void PlayButtonStartsTheDefaultMode()
    {
        Scene.Open();
        // Survive is set and a round is left, so Play has to reset the mode to Single, whose round
        // has 10 active bots.
        GameMode.Link.SetGameMode(GameMode.eGameMode.Survive);
        SceneManager.LoadScene("Game");
        GameManager.Link.BackToMenu();
        EngineHost.RunFrames(1);
        Click("Canvas/MainMenu/ButPlay");
        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(GameMode.eGameMode.Single, GameMode.Link.GetGameMode());
        Assert.Equal(10, GameObject.FindGameObjectsWithTag("Enemy").Count(e => e.activeInHierarchy));
    }

    // ---- Job 3: recommendations ----

    [Fact]
    public void StorePurchasesBringUpTheRecommendations()
    {
        Scene.Open();
        MI_Menu.Link.player.PlayerData.AddLVLPoints(20);
        MI_Menu.Link.Store.Show();
        // An open Rate popup must be closed by the time the recommendations have come up.
        EngineHost.Find("Canvas/Popups/Rate").SetActive(true);
        var facebookAt = new List<int>();
        for (int purchase = 1; purchase <= 5; purchase++)
        {
            // Each damage upgrade bought and confirmed is one purchase. The Facebook advice first
            // shows on the third, and the game advice only on the fifth, which also hides the
            // store camera.
            Click("Canvas/Store/Improve/ButDamage");
            Click("Canvas/Store/Dialog/Panel/ButOk");
            if (Shown("Canvas/Popups/RecomFacebook") && facebookAt.Count == 0) facebookAt.Add(purchase);
            Assert.Equal(purchase == 5, Shown("Canvas/Popups/RecomGame"));
        }
        Assert.Equal(new[] { 3 }, facebookAt);
        Assert.False(Shown("Canvas/Popups/Rate"));
        Assert.False(Shown("Cameras/Store"));

        // Closing the game advice gives the store camera back.
        Click("Canvas/Popups/RecomGame/ButClose");
        Assert.False(Shown("Canvas/Popups/RecomGame"));
        Assert.True(Shown("Cameras/Store"));
    }

    [Theory]
    [InlineData(0, 1, new[] { 3, 5 })]
    [InlineData(0, 2, new[] { 3, 5 })]
    [InlineData(1, 2, new int[0])]
    public void FacebookAdviceComesAtExactlyThreeAndFiveSteps(int saved, int step, int[] expected)
    {
        Scene.Open();
        // From a saved 0 the popup shows on calls 3 and 5 whatever the step. From a saved 1 with
        // step 2 it never shows in seven calls. Each showing is closed before the next call.
        PlayerPrefs.SetInt("Data_AdsBuyRecomFacebook", saved);
        var fb = EngineHost.Find("Canvas/Popups/RecomFacebook").GetComponent<MI_RecomendationFacebook>();
        var shownAt = new List<int>();
        for (int call = 1; call <= 7; call++)
        {
            fb.ShowRecommendedMenu(step);
            if (fb.gameObject.activeSelf) shownAt.Add(call);
            Click("Canvas/Popups/RecomFacebook/ButClose");
        }
        Assert.Equal(expected, shownAt);
    }

    [Fact]
    public void FacebookAdviceTryButtonOpensThePage()
    {
        Scene.Open();
        EngineHost.Find("Canvas/Popups/RecomFacebook").SetActive(true);
        Click("Canvas/Popups/RecomFacebook/ButTry");
        Assert.False(Shown("Canvas/Popups/RecomFacebook"));
        Assert.Contains("facebook.com", Assert.Single(Application.OpenedURLs));
        Assert.Equal(1, PlayerPrefs.GetInt("Achiev_Socializer"));
    }

    [Theory]
    [InlineData(0, 0, new[] { 5, 10, 15 })]
    [InlineData(10, 0, new int[0])]
    [InlineData(10, 315, new[] { 5, 10, 15 })]
    public void GameAdviceComesOnCallsFiveTenFifteenWhileAdsAllowIt(int adsShown, int noAds, int[] expected)
    {
        Scene.Open();
        // From 0 ads shown the game advice comes on calls 5, 10 and 15. With 10 ads shown it
        // stops, unless Data_NoAds holds 315, which brings it back.
        PlayerPrefs.SetInt("Data_AdsBuyShowCount", adsShown);
        PlayerPrefs.SetInt("Data_NoAds", noAds);
        var game = EngineHost.Find("Canvas/Popups/RecomGame").GetComponent<MI_RecomendationGameMenu>();
        var shownAt = new List<int>();
        for (int call = 1; call <= 16; call++)
        {
            game.ShowRecommendedMenu();
            if (game.gameObject.activeSelf) shownAt.Add(call);
            Click("Canvas/Popups/RecomGame/ButClose");
        }
        Assert.Equal(expected, shownAt);
    }

    [Fact]
    public void GameAdviceTryButtonOpensTheStorePageAndGivesBackTheMonster()
    {
        Scene.Open();
        MI_Menu.Link.Store.Show();
        PlayerPrefs.SetInt("Data_AdsBuyRecomGame", 4);
        // With the counter at 4, Show brings the popup up and hides the store camera.
        RecommendationMenu.Link.Show();
        Assert.False(Shown("Cameras/Store"));
        Assert.Equal(0, PlayerPrefs.GetInt("Data_AdsBuyRecomFacebook"));   // counted at the next purchase

        // Try opens one store-page URL, closes the popup and restores the store camera.
        Click("Canvas/Popups/RecomGame/ButTry");
        Assert.Contains("play.google.com", Assert.Single(Application.OpenedURLs));
        Assert.False(Shown("Canvas/Popups/RecomGame"));
        Assert.True(Shown("Cameras/Store"));
    }

    // ---- Job 4: audio ----

    [Fact]
    public void MusicFollowsTheScenesAndEatingSounds()
    {
        Scene.Open();
        Assert.Equal("BackMenu", Music.clip.name);
        Assert.True(Music.isPlaying);

        // Play switches the music to the round's track; the first food's contact then plays the
        // eat effect.
        Click("Canvas/MainMenu/ButPlay");
        Assert.Equal("BackGame", Music.clip.name);
        EngineHost.Touch(EngineHost.Find("Food/Food(Clone)"), EngineHost.Find("Player"));
        Assert.Equal("Eat", Effect.clip.name);
        Assert.True(Effect.isPlaying);

        // Going back to the menu restores and plays the menu track.
        GameManager.Link.BackToMenu();
        EngineHost.RunFrames(1);
        Assert.Equal("BackMenu", Music.clip.name);
        Assert.True(Music.isPlaying);
    }

    [Fact]
    public void SameTrackIsNotRestarted()
    {
        Scene.Open();
        // Stopped music whose clip is already the menu track stays stopped when the main menu
        // shows again.
        Music.Stop();
        BackToMainMenu();
        Assert.Equal("BackMenu", Music.clip.name);
        Assert.False(Music.isPlaying);
    }

    [Theory]
    [InlineData("playEatSound", "Eat")]
    [InlineData("playButtonClick", "ButtonClick")]
    [InlineData("playQuestCompleted", "QuestCompleted")]
    [InlineData("playTakeQuestPlatform", "Quest")]
    [InlineData("playWormKill", "EatenByWorm")]
    [InlineData("playTakeBuff", "TakeBuff")]
    [InlineData("playLevelUP", "LevelUP")]
    [InlineData("playShopBuy", "ShopBuy")]
    [InlineData("playMonsterAttack", "MonsterAttack")]
    public void EachEffectSetsAndPlaysItsClip(string call, string clip)
    {
        Scene.Open();
        Effect.Stop();
        // Each named public AudioManager method is called by reflection. StartsWith allows clip
        // names that only begin with the expected name.
        typeof(AudioManager).GetMethod(call).Invoke(AudioManager.Link, null);
        Assert.StartsWith(clip, Effect.clip.name);
        Assert.True(Effect.isPlaying);
    }

    [Fact]
    public void KillSoundPlaysOnEveryThirdKill()
    {
        Scene.Open("Game");
        var played = new List<bool>();
        // Four kills in a fresh round: only the third plays KillEnemy. SoundKillEnemy is 1 after
        // the fourth, so the count starts again after each sound.
        for (int kill = 0; kill < 4; kill++)
        {
            Effect.Stop();
            PlayerKillsABot();
            played.Add(Effect.isPlaying && Effect.clip.name == "KillEnemy");
        }
        Assert.Equal(new[] { false, false, true, false }, played);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundKillEnemy"));
    }

    // ---- Job 5: analytics ----

    [Fact]
    public void PlayersLevelUpIsLoggedWithItsFigures()
    {
        Scene.Open("Game");
        PlayerPrefs.SetInt("Data_Exp", 10);             // level 2 needs 12; a bot of level 1 gives 2
        PlayerPrefs.SetInt("Data_AccumDNAforLevel", 30);
        // Reaching level 2 plays LevelUP and logs level_up with the new level, the current DNA and
        // LVL points, and the saved AccumDNAForLevel of 30.
        PlayerKillsABot();
        Assert.Equal("level_up(level=2, ActualDNA=0, ActualLVLPoints=1, AccumDNAForLevel=30)", LastEvent);
        Assert.Equal("LevelUP", Effect.clip.name);

        FirebaseAnalytics.Logged.Clear();
        // The next kill brings no level-up, so nothing is logged.
        PlayerKillsABot();
        Assert.Null(LastEvent);
    }

    // Paid skin parts owned before a store purchase of the organic type-2 body (1500 DNA).
    static readonly string[] Owned = { "ForeLimbs_Organic_Type2_0", "HindLimbs_Organic_Type2_0", "Misc_Organic_Type2_0",
        "ForeLimbs_Organic_Type3_0", "Body_Organic_Type3_0", "HindLimbs_Organic_Type3_0", "Misc_Organic_Type3_0",
        "Body_Organic_Type1_1", "ForeLimbs_Organic_Type1_1", "HindLimbs_Organic_Type1_1" };

    [Theory]
    [InlineData(8, null)]
    [InlineData(9, "Store(BoughtElementsCoef=0.4)")]
    [InlineData(10, null)]
    public void SkinPurchaseIsLoggedOnlyWhenTenPaidPartsAreOwned(int owned, string logged)
    {
        Scene.Open();
        // Owned parts are marked bought in PlayerPrefs and the menu is reloaded, so the store
        // starts from them and from 5000 DNA.
        foreach (var part in Owned.Take(owned)) PlayerPrefs.SetInt("Data_SkinBought_" + part, 1);
        PlayerPrefs.SetInt("Data_DNA", 5000);
        Reload();
        MI_Menu.Link.Store.Show();
        Click("Canvas/Store/TabButtons/Bodies");
        Click("Canvas/Store/Tabs/Bodies/OrganicType2/ButTryOn");
        Click("Canvas/Store/ButBuy");
        FirebaseAnalytics.Logged.Clear();
        // The accepted purchase costs 1500 DNA. The Store event is logged only when the purchase
        // brings the paid parts owned to exactly 10, as from 9; it is not logged when the purchase
        // brings them to 9 or 11.
        Click("Canvas/Store/Dialog/Panel/ButOk");
        Assert.Equal(3500, PlayerPrefs.GetInt("Data_DNA"));
        Assert.Equal(logged, FirebaseAnalytics.Logged.FirstOrDefault(e => e.StartsWith("Store")));
    }
}
