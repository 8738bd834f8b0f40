/*
 * Drives the menu's loot-box, daily-chest and achievements screens through their public handlers
 * and checks balances, PlayerPrefs keys, screen visibility and achievement progress. Most cases
 * start from Scene.Open and reach everything through MI_Menu.Link. Click follows each action with
 * EngineHost frames, so the work a click starts has run before the asserts. Launch instead writes
 * saved data first and loads the menu as a new run would, which is how the streak and reload cases
 * see startup. Several cases seed UnityEngine.Random so the drawn prizes and bot levels repeat
 * from run to run.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;
using static Achievement;

// Issue 6: loot boxes, open all, the daily chest, the achievements screen and achievement tracking.
public class LootTests
{
    /// <summary>
    /// Runs the handler, then the given number of frames, so whatever the click starts in Update or
    /// a coroutine has happened before the next assert. Callers pass more frames where an animation
    /// or a delayed payout must finish first.
    /// </summary>
    static void Click(Action button, int frames = 1) { button(); EngineHost.RunFrames(frames); }
    static Player Player => MI_Menu.Link.player;
    static MI_MenuOpenLootbox Lootbox => MI_Menu.Link.OpenLootbox;
    static MI_MenuOpenChest Chest => MI_Menu.Link.OpenChest;
    static MI_MenuAchievements Achievements => MI_Menu.Link.Achievements;
    static int Progress(eType t) => Player.AchievementData.GetProgress(t);

    // The achievements screen, opened as the scene's button does (its Start runs on its first frame).
    static void ShowAchievements() { MI_Menu.Link.Main.Hide(); Click(Achievements.Show); }

    // The chest screen's close button (the prize card's).
    static void CloseChest() => Chest.transform.Find("ButClose").GetComponent<UnityEngine.UI.Button>().onClick.Invoke();

    /// <summary>
    /// Single throws unless exactly one list entry has the type, so this also checks that the
    /// screen builds no duplicate and skips no achievement.
    /// </summary>
    static UIAchievementsItem Item(eType t) => Achievements.trsAchievementsListContent.GetComponentsInChildren<UIAchievementsItem>().Single(i => i.AchievType == t);

    // The prize card as shown: its background and its text.
    static (string bg, string text) Card() => (Lootbox._PrizeCard.Background.sprite.name, Lootbox._PrizeCard.Text.text);

    [Fact]
    public void OpeningABoxDrawsOneCardAClickPaysItAndSaysWhenAllAreEmpty()
    {
        Scene.Open();
        // The seed fixes which cards the box deals. With seed 3 the four cards include at least
        // one DNA card and one skin card, which the check after the loop relies on.
        UnityEngine.Random.InitState(3);
        Player.LootboxData.Give(LootboxManager.eType.Type2);
        ShowAchievements();
        // Lootbox button index 1 is the Type2 button, as the mesh check shows.
        Click(() => Achievements.ClickOnLootboxButton(1));
        Assert.True(Lootbox.gameObject.activeSelf);
        Assert.Equal("Lootbox_Type2", Lootbox.meshActionObject.sharedMesh.name);

        int dna = 0, lvl = 0, cards = 0;
        for (int i = 0; i < 4; i++)                         // a Type2 box holds 4 cards
        {
            // Each click with three frames shows the next card. The card's parent must be active,
            // so the card is on screen when its values are read.
            Click(Lootbox.ClickOnOpenLootbox, 3);
            Assert.True(Lootbox._PrizeCard.Text.transform.parent.gameObject.activeSelf);
            var (bg, text) = Card();
            Assert.NotNull(Lootbox._PrizeCard.Icon.sprite);
            // The background names the kind of card. A DNA card's text is the amount, and a
            // LVL-points card with empty text counts as 1. Any other card is a skin card whose
            // text starts with the cards gained before a slash, so "2/10" adds 2.
            if (bg == "CardDNA") dna += int.Parse(text);
            else if (bg == "CardLVLPoints") lvl += text == "" ? 1 : int.Parse(text);
            else cards += int.Parse(text.Split('/')[0]);
            // The running totals must match after every card, not only at the end, and the
            // on-screen DNA counter must agree with them.
            Assert.Equal(dna, Player.PlayerData.GetPlayerDNA());     // paid as the card shows
            Assert.Equal(lvl, Player.PlayerData.GetPlayerLVLPoints());
            Assert.Equal(dna.ToString(), Lootbox.txtDNAcount.text);
        }
        // -1 in LootboxPrize_Value means no prize is waiting to be paid; after the fourth card
        // everything has been paid.
        Assert.Equal(-1, PlayerPrefs.GetInt("LootboxPrize_Value"));
        Assert.True(dna > 0 && cards > 0);

        Click(Lootbox.ClickOnOpenLootbox, 6);               // hide the last card, then the empty box
        Assert.False(Lootbox._PrizeCard.Text.transform.parent.gameObject.activeSelf);
        // With no boxes left the information text replaces the prize card, and the opened box has
        // no cards left to deal.
        Assert.True(Lootbox.txtInformationText.gameObject.activeSelf);
        Assert.Equal("All your loot boxes are empty", Lootbox.txtInformationText.text);
        Assert.Equal(0, Player.LootboxData.GetCountCardInOppenedLootbox());
        // Errors must stay empty: nothing in the whole sequence may have logged an error.
        Assert.Empty(EngineHost.Errors);
    }

    [Theory]
    [InlineData(0, "Canvas/Store")]
    [InlineData(1, "Canvas/Achievements")]
    public void ClosingAHalfOpenedBoxPaysTheRestAndLeaves(int next, string screen)
    {
        Scene.Open();
        // Two Type1 boxes, so after closing one half-opened box exactly one untouched box is left.
        Player.LootboxData.Give(LootboxManager.eType.Type1, 2);
        ShowAchievements();
        Click(() => Achievements.ClickOnLootboxButton(0));
        Click(Lootbox.ClickOnOpenLootbox, 3);
        // One card shown leaves 2 in the opened box; these are the cards that closing has to
        // settle.
        Assert.Equal(2, Player.LootboxData.GetCountCardInOppenedLootbox());

        // next picks the screen to leave for: 0 goes to the store and 1 back to achievements,
        // matching the two cases.
        Click(() => Lootbox.ClickOnCloseMenu(next), 2);

        // Closing empties the opened box, clears the pending prize and uses up that box, so one of
        // the two remains. The lootbox screen hides and the chosen screen is active.
        Assert.Equal(0, Player.LootboxData.GetCountCardInOppenedLootbox());
        Assert.Equal(-1, PlayerPrefs.GetInt("LootboxPrize_Value"));
        Assert.Equal(1, Player.LootboxData.GetCountLootBox(LootboxManager.eType.Type1));
        Assert.False(Lootbox.gameObject.activeSelf);
        Assert.True(EngineHost.Find(screen).activeSelf);
    }

    [Fact]
    public void OpenAllAsksThenOpensEveryBoxFastAndCancelRestoresTheBox()
    {
        Scene.Open();
        // Three boxes in all, two Type1 and one Type3, which open-all has to get through.
        Player.LootboxData.Give(LootboxManager.eType.Type1, 2);
        Player.LootboxData.Give(LootboxManager.eType.Type3);
        ShowAchievements();
        Click(() => Achievements.ClickOnLootboxButton(0));
        var dialog = Lootbox.InfoDialog;

        Click(Lootbox.ClickOnOpenAllLootboxes);
        // Open-all first asks in InfoDialog. While the question is up the box mesh is cleared, and
        // Cancel puts back the Type1 box the screen was opened on.
        Assert.True(dialog.objDialogPanel.activeSelf);
        Assert.Equal("Do you really want to open all your loot boxes?", dialog.txtDialog.text);
        Assert.Null(Lootbox.meshActionObject.sharedMesh);
        Click(dialog.OnClickCancelOffer);
        Assert.False(dialog.objDialogPanel.activeSelf);
        Assert.Equal("Lootbox_Type1", Lootbox.meshActionObject.sharedMesh.name);

        Click(Lootbox.ClickOnOpenAllLootboxes);
        Click(dialog.OnClickAcceptOffer);
        // Accepting sets the box's Animator speed to 3.5 for the fast run.
        Assert.Equal(3.5f, Lootbox.objActionObject.GetComponent<Animator>().speed);
        Lootbox.ClickOnOpenLootbox();                       // clicks wait while it runs
        // 80 frames are enough here for all three boxes; afterwards no box is left and no card is
        // waiting.
        EngineHost.RunFrames(80);

        Assert.False(Player.LootboxData.IsPlayerHaveAnyLootbox());
        Assert.Equal(0, Player.LootboxData.GetCountCardInOppenedLootbox());
        Assert.Equal("All your loot boxes are empty", Lootbox.txtInformationText.text);

        Click(Lootbox.ClickOnOpenAllLootboxes);             // with no box left, open all starts nothing
        Click(dialog.OnClickAcceptOffer);
        Click(Lootbox.ClickOnOpenAllLootboxes);             // so it can still be asked again
        Assert.True(dialog.objDialogPanel.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DailyChestPaysOnceRearmsOnceByAdAndWaitsADay()
    {
        Scene.Open();
        var main = MI_Menu.Link.Main;
        // On a fresh scene the reward is due, so the button opens the chest screen.
        Click(main.ClickOnDailyReward);
        Assert.True(Chest.gameObject.activeSelf);

        // Two frames after a tap, the prize is paid (no pending value) and the ad offer is up. The
        // next reward time is saved more than 86000 seconds after the current Unix time.
        Click(Chest.TapToChest, 2);
        Assert.Equal(-1, PlayerPrefs.GetInt("LootboxPrize_Value"));
        Assert.True(Chest.objAdsButton.activeSelf);
        Assert.False(Chest.txtInformationText.gameObject.activeSelf);
        Assert.True(PlayerPrefs.GetInt("DailyReward_NextTime") > TimeManager.GetUnixTime() + 86000);
        Assert.Equal(1, Progress(eType.Treasure_hunter));
        Click(Chest.TapToChest, 2);                         // an opened chest stays opened
        Assert.Equal(1, Progress(eType.Treasure_hunter));

        // Watching the ad counts for Watcher and rearms the chest, so the next tap pays a second
        // prize and counts Treasure_hunter again.
        Click(Chest.ClickOnButtonRewardMoreChest);
        Assert.Equal(1, Progress(eType.Watcher));
        Click(Chest.TapToChest, 2);
        Assert.Equal(2, Progress(eType.Treasure_hunter));
        Assert.False(Chest.objAdsButton.activeSelf);
        Assert.True(Chest.objStoreButton.activeSelf);       // the ad is offered once a showing
        // Balances after both prizes; closing must pay nothing more on top.
        var balance = (Player.PlayerData.GetPlayerDNA(), Player.PlayerData.GetPlayerLVLPoints());

        Click(CloseChest);
        Assert.Equal(balance, (Player.PlayerData.GetPlayerDNA(), Player.PlayerData.GetPlayerLVLPoints()));
        Assert.True(main.gameObject.activeSelf);
        Click(main.ClickOnDailyReward);                     // not due again today
        Assert.False(Chest.gameObject.activeSelf);

        PlayerPrefs.DeleteKey("DailyReward_NextTime");      // a day later, with no ad to show
        // With no rewarded video ready, the chest never offers its ad button and the store button
        // takes its place.
        AdNetwork.Ads.RewardedReady = false;
        Click(main.ClickOnDailyReward);
        Click(Chest.TapToChest, 2);
        Assert.False(Chest.objAdsButton.activeSelf);
        Assert.True(Chest.objStoreButton.activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    // The chest's prize ranges from the remote settings: two numbers, else the defaults (1000-2000, 1-1, 3-6).
    [Theory]
    [InlineData("5-5", "7-7", "8-8", 5, 5, 7, 7, 8, 8)]
    [InlineData("5", "", "x-y", 1000, 2000, 1, 1, 3, 6)]
    public void ChestPrizesComeFromRemoteRangesWithTwoNumbers(string dnaRange, string lvlRange, string skinRange,
        int dnaMin, int dnaMax, int lvlMin, int lvlMax, int skinMin, int skinMax)
    {
        Scene.Open();
        // Seed 1 makes the 20 draws repeat; the final check needs all three prize types among
        // them.
        UnityEngine.Random.InitState(1);
        var seen = new bool[3];
        for (int i = 0; i < 20; i++)
        {
            // Clearing the saved next time makes the chest due again in every round.
            PlayerPrefs.DeleteKey("DailyReward_NextTime");
            Click(MI_Menu.Link.Main.ClickOnDailyReward);
            // The ranges are pushed once, after the first chest screen is open and before its tap.
            // The checks below hold from the first round on, so every prize is drawn from them.
            if (i == 0) Scene.UpdateRemote("Chest_PrizesRangeDNA=" + dnaRange, "Chest_PrizesRangeLVLPoints=" + lvlRange, "Chest_PrizesRangeSkinElem=" + skinRange);
            // Balances are read before the tap. The skin element, its part and its card count are
            // read after it, since the tap decides the prize; no skin element means a count of 0.
            int dna = Player.PlayerData.GetPlayerDNA(), lvl = Player.PlayerData.GetPlayerLVLPoints();
            Chest.TapToChest();
            var skin = LootboxManager.Link.GetActualPrizeSkinElement();
            var part = LootboxManager.Link.GetActualSkinPart();
            // LootboxPrize_Type gives the kind of prize: 0 is DNA, 1 LVL points and 2 a skin
            // element, as the checks below read it.
            int type = PlayerPrefs.GetInt("LootboxPrize_Type"), cards = skin == null ? 0 : Player.LootboxData.GetSkinElementDiscount(part, skin);
            CloseChest();                                   // closed before the card shows: paid on closing
            EngineHost.RunFrames(2);
            seen[type] = true;
            // Each gain is the balance after closing minus the one before. With "5-5" the DNA
            // prize must be exactly 5; with "5" it falls back to 1000 to 2000.
            if (type == 0) Assert.InRange(Player.PlayerData.GetPlayerDNA() - dna, dnaMin, dnaMax);
            if (type == 1) Assert.InRange(Player.PlayerData.GetPlayerLVLPoints() - lvl, lvlMin, lvlMax);
            if (type == 2) Assert.InRange(Player.LootboxData.GetSkinElementDiscount(part, skin) - cards, skinMin, skinMax);
            Assert.Equal(-1, PlayerPrefs.GetInt("LootboxPrize_Value"));
        }
        // Assert.True is applied to each flag: over 20 seeded rounds every prize type must have
        // come up.
        Assert.All(seen, Assert.True);
    }

    [Fact]
    public void AchievementsScreenShowsEachAchievementAndHandsOutItsBoxesOnce()
    {
        Scene.Open();
        Click(MI_Menu.Link.Main.ClickOnRateGame);           // Critic: one step
        // AchievTest sets the progress of its chosen achievement each time GiveAchiev is clicked.
        var tool = EngineHost.Find("AchievTest").GetComponent<AchievTest>();
        tool.AchievType = eType.Devourer;
        tool.Progress = 25;                                 // levels 1 and 21 of 1, 21, 401
        Click(tool.GiveAchiev);
        ShowAchievements();

        var list = Achievements.trsAchievementsListContent;
        // One list item for each eType value.
        Assert.Equal(Enum.GetValues(typeof(eType)).Length, list.childCount);
        var devourer = Item(eType.Devourer);
        Assert.Equal("Devourer", devourer.txtName.text);
        Assert.Equal("Achiev_Devourer", devourer.imgIcon.sprite.name);
        Assert.Equal("Eat 401 food", devourer.txtDescription.text);
        // Three progress marks are active for Devourer's three goals, two reached and one not. The
        // description names the next goal, 401.
        Assert.Equal(new[] { "ProgressDone", "ProgressDone", "ProgressEmpty" }, devourer.imgProgressItems.Where(i => i.gameObject.activeSelf).Select(i => i.sprite.name));
        Assert.Equal("IconBack2", devourer.imgBackIcon.sprite.name);
        // Full alpha on the award goes with a bonus waiting, as Devourer's is; Follower's award is
        // drawn at half alpha.
        Assert.Equal(("Lootbox_Type1", 1f), (devourer.imgAward.sprite.name, devourer.imgAward.color.a));
        Assert.True(devourer.txtPickUp.gameObject.activeSelf);
        Assert.Equal("Victim of firework", Item(eType.Victim_of_firework).txtName.text);
        Assert.Equal(0.5f, Item(eType.Follower).imgAward.color.a);
        // The items with a bonus waiting, Devourer and Critic, hold the top two places in either
        // order.
        Assert.Equal(new[] { 0, 1 }, new[] { devourer, Item(eType.Critic) }.Select(i => i.transform.GetSiblingIndex()).OrderBy(i => i));

        // A grab takes every reached level at once. Devourer's two levels give two Type1 boxes,
        // its second click finds nothing, and Critic's gives one Type3. That makes the counts 2,
        // 0, 1 for Type1 to Type3.
        Click(devourer.ClickOnGrabBonus);
        Click(devourer.ClickOnGrabBonus);
        Click(Item(eType.Critic).ClickOnGrabBonus);
        Assert.Equal(new[] { "2", "0", "1" }, Achievements.txtLootboxCount.Select(t => t.text));
        // In the status string, 1 marks a reached level and 2 one whose bonus was taken.
        Assert.Equal("2,2", PlayerPrefs.GetString("Achiev_Status_Devourer"));
        // A finished achievement whose bonuses are all taken gets the final back and drops to the
        // end of the list.
        Assert.Equal("AchievementBackFinal", Item(eType.Critic).imgBackAchiev.sprite.name);
        Assert.Equal(list.childCount - 1, Item(eType.Critic).transform.GetSiblingIndex());

        tool.Progress = 500;                                // while the screen is open
        Click(tool.GiveAchiev);
        // At 500 every goal is passed. The third level's bonus is a Type2 box, and Devourer moves
        // back to the top with it waiting.
        Assert.Equal("You have reached all the goals here!", devourer.txtDescription.text);
        Assert.Equal(0, devourer.transform.GetSiblingIndex());
        Assert.Equal(("Lootbox_Type2", 1f), (devourer.imgAward.sprite.name, devourer.imgAward.color.a));
        tool.Progress = 3;                                  // the tool sets, and can lower
        Click(tool.GiveAchiev);
        Assert.Equal(3, Progress(eType.Devourer));

        Click(() => Achievements.ClickOnLootboxButton(1));  // no Type2 box: the info dialog
        Assert.True(Achievements.InfoDialog.objDialogPanel.activeSelf);
        // The dialog only informs, so it shows no Cancel button.
        Assert.False(Achievements.InfoDialog.objButtonCancel.activeSelf);
        // A Type3 box exists (from Critic), so button 2 leaves this screen for the lootbox screen,
        // opened on type index 2.
        Click(() => Achievements.ClickOnLootboxButton(2));
        Assert.False(Achievements.gameObject.activeSelf);
        Assert.Equal(2, Lootbox.OpenLootboxType);
        Assert.Equal("Lootbox_Type3", Lootbox.meshActionObject.sharedMesh.name);

        tool.AchievType = eType.Watcher;
        Click(tool.GiveAchiev);                             // while the screen is hidden: shown on its return
        // Closing the lootbox screen toward achievements (1) shows that screen again, refreshed
        // with Watcher's reached level and its next goal.
        Click(() => Lootbox.ClickOnCloseMenu(1), 2);
        Assert.True(Item(eType.Watcher).txtPickUp.gameObject.activeSelf);
        Assert.Equal("Watch 5 videos", Item(eType.Watcher).txtDescription.text);
        Assert.Empty(EngineHost.Errors);
    }

    // Starts the game with saved data, as a second run of the program does.
    static void Launch(Action saved)
    {
        // The saved data is written after Reset and before the scenes are registered and the menu
        // loaded, so the menu's startup code finds it. The one frame lets Start run.
        EngineHost.Reset();
        saved();
        Program.RegisterScenes();
        EngineHost.LoadRemoteSettings(Program.RemoteFile());
        UnityEngine.SceneManagement.SceneManager.LoadScene("Menu");
        EngineHost.RunFrames(1);
    }

    [Theory]
    [InlineData(-1, 1, 2)]      // played yesterday: the streak grows, and reaches its first level
    [InlineData(0, 1, 1)]       // again today: unchanged
    [InlineData(-3, 5, 1)]      // a day missed: starts again at 1
    [InlineData(null, 5, 5)]    // no date saved: unchanged
    public void FollowerCountsDaysInARowByTheLastDateOnline(int? lastOnline, int saved, int streak)
    {
        // lastOnline is a day offset from today, saved in the short date format; null saves no
        // date at all.
        Launch(() =>
        {
            PlayerPrefs.SetInt("FirstStart", 1);
            PlayerPrefs.SetInt("Achiev_Follower", saved);
            if (lastOnline != null) PlayerPrefs.SetString("LastDateOnline", DateTime.Now.AddDays(lastOnline.Value).ToShortDateString());
        });
        Assert.Equal(streak, Progress(eType.Follower));
        // Level 0 counts as received only when this launch raised the streak to 2; a saved 5 with
        // no saved status stays unmarked.
        Assert.Equal(streak == 2, Player.AchievementData.GetAchievementStatus(eType.Follower).IsAlreadyReceived(eType.Follower, 0));
        // Each launch stores today's date, whatever was saved before.
        Assert.Equal(DateTime.Now.ToShortDateString(), PlayerPrefs.GetString("LastDateOnline"));
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void SavedProgressAndTakenBonusesLoadOnTheNextRun()
    {
        Launch(() =>
        {
            PlayerPrefs.SetInt("FirstStart", 1);
            PlayerPrefs.SetInt("Achiev_Executor", 30);
            PlayerPrefs.SetString("Achiev_Status_Executor", "2,1");
        });
        var status = Player.AchievementData.GetAchievementStatus(eType.Executor);
        // Progress and status load as written: 30 steps, the first level taken (2) and the second
        // reached but not taken (1).
        Assert.Equal(30, status.CompletedSteps);
        Assert.Equal(new[] { 2, 1 }, status.IsReceived);
        Player.AchievementData.AddProgress(eType.Executor, 11);       // 41: the third level only
        Assert.Equal("2,1,1", PlayerPrefs.GetString("Achiev_Status_Executor"));
        AchievementsManager.Link.GrabAchievementBonus(eType.Executor);  // levels 2 and 3: one box each
        // Counts are read for each LootboxManager.eType in enum order, so 1, 1, 0 is one Type1,
        // one Type2 and no Type3. The grab then turns every status entry to 2, and the first
        // level, already 2, adds no box.
        Assert.Equal(new[] { 1, 1, 0 }, Enum.GetValues(typeof(LootboxManager.eType)).Cast<LootboxManager.eType>().Select(Player.LootboxData.GetCountLootBox));
        Assert.Equal("2,2,2", PlayerPrefs.GetString("Achiev_Status_Executor"));
    }

    [Fact]
    public void MenuActionsRaiseTheirAchievements()
    {
        Scene.Open();
        // The chest, its ad and the way back to the store count Treasure_hunter and Watcher and
        // leave the store screen up for the steps that follow.
        Click(MI_Menu.Link.Main.ClickOnDailyReward);
        Click(Chest.TapToChest, 2);
        Click(Chest.ClickOnButtonRewardMoreChest);
        Click(Chest.ClickOnButtonBackToStore);
        var store = MI_Menu.Link.Store;

        Billing.Store.AnswerPaid = true;                    // a paid starter pack: 5000 DNA, 5 LVL points, 3 skin parts
        Click(() => store.OpenInAppPurchaseMenu(1));
        Click(() => store.subInAppPurchases.IAPManager.BuyProductID(IAP.InAppManager.pStarterPack[0]));
        Click(() => store.ShowSkinPanelTab((int)MI_MenuStore.eDrumTab.Hats));
        // Trying on the OrganicType3 hat, then buying and accepting, pays DNA for one skin part.
        Click(EngineHost.Find("Canvas/Store/Tabs/Hats/OrganicType3").GetComponent<StoreDrum>().TryOnElement);
        Click(store.ClickOnBuyOrPlayButton);
        Click(store.Dialog.OnClickAcceptOffer);              // a skin part bought for DNA
        // One purchase each of damage, max health and speed, each confirmed in the dialog, gives
        // Wrestler, Athlete and Sprinter one each, in that order.
        foreach (var p in new[] { ImproveParams.ImproveParamTypes.Damage, ImproveParams.ImproveParamTypes.MaxHealth, ImproveParams.ImproveParamTypes.Speed })
        {
            Click(() => store.ClickOnBuyImproveParams((int)p));
            Click(store.Dialog.OnClickAcceptOffer);
        }
        // The store's third submenu holds the currency exchange; Trader ends up at
        // CurrencyExchangeDNAToLVL after exchange option 1 is accepted.
        var exchange = store.SubMenu[2].GetComponent<MI_StoreCurrencyExchange>();
        Click(exchange.openExchangeMenu);
        Click(() => exchange.exchangeDNAToLVL(1));
        Click(exchange.exchangeMenuAccept);

        Assert.Equal(1, Progress(eType.Treasure_hunter));
        Assert.Equal(1, Progress(eType.Watcher));
        Assert.Equal(1, Progress(eType.Fan));
        // 17 is 4/24, about 16.7 percent, made a whole number.
        Assert.Equal(17, Progress(eType.Monstercrafter));   // 4 of the 24 parts with a price
        Assert.Equal(new[] { 1, 1, 1 }, new[] { eType.Wrestler, eType.Athlete, eType.Sprinter }.Select(Progress));
        Assert.Equal(GameConstants.CurrencyExchangeDNAToLVL, Progress(eType.Trader));
        Assert.Empty(EngineHost.Errors);
    }

    // The round's actions, in the default round: a bite from a bot, food, the buff rock, the player's
    // hits (TakeDamage from the player, what its satellite does), the quest chain, the ability button,
    // then the worm.
    [Fact]
    public void RoundActionsRaiseTheirAchievements()
    {
        Scene.Open();
        Player.PlayerData.AddPlayerDNA(500);
        Player.Abilities.BuyAbility(Abilities.eType.Double_DNA);
        PlayerPrefs.SetInt("Data_Exp", Player.GetNeedExpForLevel(2));
        // Seed 1 fixes the round's bots, so one above and one below the player's level exist for
        // the kills below.
        UnityEngine.Random.InitState(1);
        Click(MI_Menu.Link.Main.ClickOnPlay, 2);
        var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        var data = player.AchievementData;
        var bots = GameObject.FindGameObjectsWithTag("Enemy").Select(g => g.GetComponent<Enemy>()).ToArray();

        // A bot placed one unit to the right bites within 60 frames. Masochist equals the health
        // lost, which here lies between 1 and 99.
        bots[0].transform.position = player.transform.position + Vector3.right;
        EngineHost.RunFrames(60);
        Assert.InRange(data.GetProgress(eType.Masochist), 1, 99);
        Assert.Equal(player.GetMaxHealth() - player.GetHealth(), data.GetProgress(eType.Masochist));

        var food = GameObject.FindGameObjectWithTag("FoodContainer").GetComponentsInChildren<Food>().First(f => f.FoodType == FoodManager.fType.Standart);
        // Touch simulates a contact: standard food counts Devourer and the buff rock counts Mason.
        EngineHost.Touch(food.gameObject, player.gameObject);
        EngineHost.Touch(UnityEngine.Object.FindObjectOfType<TrapBuffRock>().gameObject, player.gameObject);
        EngineHost.RunFrames(1);
        Assert.Equal((1, 1), (data.GetProgress(eType.Devourer), data.GetProgress(eType.Mason)));

        // The bots' own levels, drawn within two of the player's level 3.
        var higher = bots.First(b => b.Level > 3);
        var lower = bots.First(b => b.Level < 3);
        float hp = higher.GetHealth() + lower.GetHealth();
        // Each kill adds 1 to Exterminator. The higher bot adds its level minus 3 to David, the
        // lower one adds 3 minus its level to Goliath, and Sadist gets both bots' health summed
        // and cut to int. Bots of levels 5 and 1, for example, give David 2 and Goliath 2.
        lower.TakeDamage(lower.GetHealth(), player);
        higher.TakeDamage(higher.GetHealth(), player);
        Assert.Equal(new[] { 2, higher.Level - 3, 3 - lower.Level, (int)hp }, new[] { eType.Exterminator, eType.David, eType.Goliath, eType.Sadist }.Select(data.GetProgress));

        // The quest platforms are touched in order, one frame each; only the whole chain counts
        // Executor, once.
        foreach (var platform in new[] { "First0", "Stage1", "Stage2", "Stage3", "Stage4" })
        {
            EngineHost.Touch(EngineHost.Find("Quest/" + platform), player.gameObject);
            EngineHost.RunFrames(1);
        }
        Assert.Equal(1, data.GetProgress(eType.Executor));
        Click(EngineHost.Find("Canvas/Ability").GetComponent<UnityEngine.UI.Button>().onClick.Invoke);
        Click(EngineHost.Find("Canvas/Ability").GetComponent<UnityEngine.UI.Button>().onClick.Invoke);   // still running
        Assert.Equal(1, data.GetProgress(eType.Virtuoso));

        // The worm's contact counts Victim_of_firework.
        EngineHost.Touch(UnityEngine.Object.FindObjectOfType<SandWorm>().gameObject, player.gameObject);
        EngineHost.RunFrames(1);
        Assert.Equal(1, data.GetProgress(eType.Victim_of_firework));
        Assert.Empty(EngineHost.Errors);
    }

    // In Scavenger the player comes back after a death; walking adds to the distance.
    [Fact]
    public void RespawnAndWalkingCountForTheirAchievements()
    {
        Scene.Open();
        // 150 frames cover Scavenger's load into the round.
        Click(() => MI_Menu.Link.GameMode.ChooseGameMode("Scavenger"), 150);
        var player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        Assert.Equal(GameMode.eGameMode.Scavenger, GameMode.Link.GetGameMode());

        // The death ball kills the player; after ScavengerRecoverTime the player is alive again
        // and Undying counts the return.
        EngineHost.Touch(UnityEngine.Object.FindObjectOfType<TrapDeathBall>().gameObject, player.gameObject);
        EngineHost.RunFrames(1);
        Assert.Equal(Monster.eMonsterStatus.Death, player.MonsterStatus);
        EngineHost.RunFrames(GameConstants.ScavengerRecoverTime * 50 + 2);
        Assert.Equal(Monster.eMonsterStatus.Alive, player.MonsterStatus);
        Assert.Equal(1, player.AchievementData.GetProgress(eType.Undying));

        // A registered Horizontal virtual axis at 1 moves the player for 50 frames. The saved
        // TraveledDist grows by the straight-line distance moved, to two decimals.
        var axis = new CnControls.VirtualAxis("Horizontal") { Value = 1 };
        CnControls.CnInputManager.RegisterVirtualAxis(axis);
        float walked = PlayerPrefs.GetFloat("TraveledDist");
        var from = player.transform.position;
        EngineHost.RunFrames(50);
        axis.Value = 0;
        Assert.Equal(Vector3.Distance(from, player.transform.position), PlayerPrefs.GetFloat("TraveledDist") - walked, 2);
        Assert.True(player.transform.position.x != from.x);
        // Rambler is the whole number of (250 × basic speed) units walked: 600 walked at basic
        // speed 1 gives floor(2.4) = 2.
        Assert.Equal(Mathf.FloorToInt(PlayerPrefs.GetFloat("TraveledDist") / (250f * RemoteSettingsMonster.Link.GetBasicSpeed())), player.AchievementData.GetProgress(eType.Rambler));
        Assert.Empty(EngineHost.Errors);
    }
}
