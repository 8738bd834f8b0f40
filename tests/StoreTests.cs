/*
 * Drives the menu's store through the same handlers its buttons call, then checks the texts, the
 * saved PlayerPrefs keys, the currency totals and the worn meshes that result. Every test begins
 * with Scene.Open, directly or through Open, so it starts from a reset host and a newly loaded
 * menu. Helpers run engine frames after each action because scrolls, drags and dialog results only
 * show after updates. Ad and billing outcomes come from switches the tests set on AdNetwork.Ads
 * and Billing.Store.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using Xunit;
using static MonsterSkin;
using Ach = Achievement.eType;

// The store (issue 5): one test a job, then the rules and error paths they rest on.
public class StoreTests
{
    /// <summary>
    /// Store and player are read through MI_Menu.Link on every access, so these properties follow
    /// the menu of whichever scene the current test loaded.
    /// </summary>
    static MI_MenuStore Store => MI_Menu.Link.Store;
    static Player P => MI_Menu.Link.player;
    static GameObject Go(string path) => EngineHost.Find(path);
    static StoreDrum Drum(string path) => Scene.Get<StoreDrum>("Canvas/Store/Tabs/" + path);
    static string DialogText => Scene.Get<MI_StoreInfoDialog>("Canvas/Store/Dialog").txtDialog.text;
    static string NotEnoughCost => Go("Canvas/Store/NoEnoughMoney/Cost").GetComponent<TMPro.TextMeshProUGUI>().text;
    static int DNA => P.PlayerData.GetPlayerDNA();
    static int LVL => P.PlayerData.GetPlayerLVLPoints();

    // The menu with the store open at a tab, and the saved currency.
    static void Open(int tab, int dna = 0, int lvl = 0)
    {
        // Scene.Open runs first, so the currency is written after the host reset and is already
        // saved when the store is shown.
        Scene.Open();
        PlayerPrefs.SetInt("Data_DNA", dna);
        PlayerPrefs.SetInt("Data_LVLPoints", lvl);
        Store.Show();
        // Tabs as the tests use them: 1 is weapons, 4 is abilities and 5 is hats, while 0 holds
        // the all-skins pager, the stat upgrades and the exchange.
        Store.ShowSkinPanelTab(tab);
        EngineHost.RunFrames(1);
    }

    // ButUp (n > 0) or ButDown, n times, each left to finish its scroll.
    static void Step(StoreDrum d, int n)
    {
        for (int i = 0; i < System.Math.Abs(n); i++)
        {
            d.GetComponent<StoreDrumScrolling>().ScrollOnOneStep(n < 0);
            // Twenty frames follow every step, so a step begins only after the previous one has
            // had time to settle, as the tests at the drum ends expect.
            EngineHost.RunFrames(20);
        }
    }

    /// <summary>
    /// Simulates a vertical drag at a fixed x of 640. The pointer moves between OnBeginDrag and
    /// OnDrag, thirty frames let the drum follow before OnEndDrag, and one more frame applies the
    /// release.
    /// </summary>
    static void Drag(StoreDrum d, float fromY, float toY)
    {
        var s = d.GetComponent<StoreDrumScrolling>();
        Input.mousePosition = new Vector3(640, fromY);
        s.OnBeginDrag();
        Input.mousePosition = new Vector3(640, toY);
        s.OnDrag();
        EngineHost.RunFrames(30);
        s.OnEndDrag();
        EngineHost.RunFrames(1);
    }

    static void Buy() { Store.ClickOnBuyOrPlayButton(); EngineHost.RunFrames(1); }
    static void Ok() { Scene.Get<MI_StoreInfoDialog>("Canvas/Store/Dialog").OnClickAcceptOffer(); EngineHost.RunFrames(1); }
    static MonsterSkinElement Part(eSkinElement part, eSkinType type, int i) => PrefabsMonsterSkin.Link.GetElement(eSkinCategory.Organic, type, part, i);

    [Fact]
    public void StoreOpensItsTabsFillsTheDrumsAndGoesBackToTheMenu()
    {
        // A fresh player wears part 0 of the first Hats drum for 0 DNA, and the stat panel starts
        // at 20, 100 and 7, the bases that the upgrade test adds to.
        Open(5);
        var hats = Drum("Hats/OrganicType1");
        Assert.Equal("ForeLimbs_Organic_Type1_0", hats.Cell[2].img.sprite.name);
        Assert.True(hats.Cell[2].objActived.activeSelf);
        Assert.Equal("0", hats.txtCostDNA.text);
        Assert.Equal("1500", Drum("Hats/OrganicType2").txtCostDNA.text);
        Assert.Equal(new[] { "20", "100", "7" }, Store.UI.txtParams.Select(t => t.text));
        Assert.Equal("PLAY", Store.UI.txtButton.text);

        Store.ShowSkinPanelTab(1);
        Assert.False(Go("Canvas/Store/Tabs/Hats").activeSelf);
        Assert.Equal("2500", Drum("Weapons/Fun").txtCostDNA.text);
        Store.ShowSkinPanelTab(4);
        Assert.Equal("Double DNA for every food for 10 s", Store.UI.txtAbilityDescription.text);

        // The all-skins tab: one page a body part, Body first; Next goes to HindLimbs and hides itself.
        Store.ShowSkinPanelTab(0);
        Assert.Equal(MI_MenuStore.eSubSkinTab.Body, Store.ActualSubSkinTab);
        var snap = Scene.Get<HorizontalScrollSnap>("Canvas/Store/Tabs/AllSkinElements/Pager");
        snap.NextScreen();
        Assert.Equal(MI_MenuStore.eSubSkinTab.HindLimbs, Store.ActualSubSkinTab);
        Assert.Equal("PointActive", Go("Canvas/Store/Tabs/AllSkinElements/Pager/Points/HindLimbs").GetComponent<Image>().sprite.name);
        Assert.False(snap.NextButton.activeSelf);
        Assert.Equal("HindLimbs_Organic_Type1_0", Drum("AllSkinElements/HindLimbs/OrganicType1").Cell[2].img.sprite.name);

        // A drag across a tenth of the screen turns the monster by 30 degrees.
        var rotate = Scene.Get<MI_StoreRotatePlayer>("Canvas/Store/RotatePanel");
        // The pointer moves 128 pixels to the right between press and release, with one frame in
        // between for the panel to read it, and 240 is the yaw expected after the turn.
        Input.mousePosition = new Vector3(640, 300);
        rotate.OnClickDownToPanel();
        Input.mousePosition = new Vector3(768, 300);
        EngineHost.RunFrames(1);
        rotate.OnClickUpToPanel();
        Assert.Equal(240f, P.transform.eulerAngles.y, 1);

        Store.BackToMenu();
        EngineHost.RunFrames(1);
        Assert.False(Go("Canvas/Store").activeSelf);
        Assert.True(Go("Canvas/MainMenu").activeSelf);
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void DrumsScrollByStepAndDragShowTheCellStatesAndTryOnIsUndone()
    {
        Open(5);
        // Three cards on part 2 produce the -30% and the 3 shown on that cell later, one tenth off
        // per card, as the purchase tests also expect.
        P.LootboxData.AddSkinElementDiscount(eSkinElement.ForeLimbs, new ActiveMonsterSkinElement(eSkinCategory.Organic, eSkinType.Type1, 2), 3);
        var d = Drum("Hats/OrganicType1");
        // The drum holds parts 0 to 2 and Cell[2] is its centre. After one step, Cell[0] would
        // show part -1 and is hidden, Cell[1] shows part 0 and Cell[3] shows part 2.
        Step(d, 1);
        Assert.Equal(1, d.GetActualSelectElement());
        Assert.False(d.Cell[0].obj.activeSelf);                                  // nothing above the first part
        Assert.True(d.Cell[1].objActived.activeSelf);                            // worn
        Assert.Equal("CellAvailable", d.Cell[2].backimg.sprite.name);
        Assert.True(d.Cell[3].objLocked.activeSelf);                             // its turn has not come
        Assert.Equal("500", d.txtCostDNA.text);

        // Two parts' worth of drag: one part left, so it stops on the last and bounces back.
        Drag(d, 300, 380);
        // The 80-pixel drag counts as two parts. After the bounce the Animator must be back in
        // Idle, and Cell[3] is hidden because part 2 is the last.
        Assert.Equal(2, d.GetActualSelectElement());
        Assert.True(d.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("Idle"));
        Assert.False(d.Cell[3].obj.activeSelf);
        Assert.Equal("-30%", d.Cell[2].txtDiscount.text);
        Assert.Equal("3", d.Cell[2].txtCardsCount.text);

        // Trying a part on swaps the ForeLimbs mesh and outlines the centre cell, and an unowned
        // part turns the main button to BUY.
        d.TryOnElement();
        Assert.Equal("ForeLimbs_Organic_Type1_2", P.Skin.ForeLimbs.sharedMesh.name);
        Assert.True(d.Cell[2].obj.GetComponent<Outline>().enabled);
        Assert.Equal("BUY", Store.UI.txtButton.text);
        // Trying on in another drum clears this drum's selection and outline. Trying the same
        // element again undoes it, which restores the worn part 0 and PLAY.
        var other = Drum("Hats/OrganicType2");
        other.TryOnElement();
        Assert.Equal("ForeLimbs_Organic_Type2_0", P.Skin.ForeLimbs.sharedMesh.name);
        Assert.False(d.IsSelectedAnyElement());
        Assert.False(d.Cell[2].obj.GetComponent<Outline>().enabled);
        other.TryOnElement();
        Assert.Equal("ForeLimbs_Organic_Type1_0", P.Skin.ForeLimbs.sharedMesh.name);
        Assert.Equal("PLAY", Store.UI.txtButton.text);
    }

    [Fact]
    public void AStepTowardAnEndIsDroppedAndLaterStepsStillScroll()
    {
        Open(5);
        var d = Drum("Hats/OrganicType1");
        // At part 0 a downward step is dropped. Of the next three upward steps, the third meets
        // the end at part 2 and is dropped, yet the following downward step still moves to 1.
        Step(d, -1);
        Assert.Equal(0, d.GetActualSelectElement());
        Step(d, 2);
        Step(d, 1);
        Assert.Equal(2, d.GetActualSelectElement());
        Step(d, -1);
        Assert.Equal(1, d.GetActualSelectElement());
    }

    [Fact]
    public void BuyingASkinPartAsksPaysTheDiscountedPriceWearsAndSavesIt()
    {
        Open(5, dna: 1000);
        var bought = new List<MonsterSkinElement>();
        DelegatesManager.OnPlayerBoughtSkinElement += bought.Add;
        // With two cards on part 1, its 500 price minus 20% gives the 400 in the dialog, and
        // paying it out of 1000 leaves 600.
        P.LootboxData.AddSkinElementDiscount(eSkinElement.ForeLimbs, new ActiveMonsterSkinElement(eSkinCategory.Organic, eSkinType.Type1, 1), 2);
        var d = Drum("Hats/OrganicType1");
        Step(d, 1);
        d.TryOnElement();
        Buy();
        Assert.Equal("Do you really want to buy this element for <color=#0180b5cc>400</color> <sprite name=DNAIcon>?", DialogText);
        Ok();
        // The event is subscribed through the type, so the handler is removed right after Ok and
        // does not stay attached once the test ends.
        DelegatesManager.OnPlayerBoughtSkinElement -= bought.Add;

        Assert.Equal(600, DNA);
        Assert.Equal(new[] { Part(eSkinElement.ForeLimbs, eSkinType.Type1, 1) }, bought);
        // Buying both marks the part as bought and wears it. Its index 1 is saved as the ForeLimbs
        // choice, and the dialog panel closes.
        Assert.Equal(1, PlayerPrefs.GetInt("Data_SkinBought_ForeLimbs_Organic_Type1_1"));
        Assert.Equal(1, PlayerPrefs.GetInt("Data_Skin_ForeLimbs_Index"));
        Assert.Equal("ForeLimbs_Organic_Type1_1", P.Skin.ForeLimbs.sharedMesh.name);
        Assert.True(d.Cell[2].objActived.activeSelf);
        Assert.False(Go("Canvas/Store/Dialog/Panel").activeSelf);
        Assert.Equal("PLAY", Store.UI.txtButton.text);

        // USE wears an owned part without asking.
        Step(d, -1);
        // Part 0 was worn from the start, so the button reads USE, and Buy saves index 0 with no
        // dialog and no DNA spent.
        d.TryOnElement();
        Assert.Equal("USE", Store.UI.txtButton.text);
        Buy();
        Assert.Equal(0, PlayerPrefs.GetInt("Data_Skin_ForeLimbs_Index"));
        Assert.True(d.Cell[2].objActived.activeSelf);
        Assert.Equal(600, DNA);
    }

    [Theory]
    [InlineData(5, "Hats/OrganicType1", 2, "This item is not available. Please buy all previous forms to unlock it", null)]
    [InlineData(1, "Weapons/Gloves", 2, "This gun is not available. Please buy all previous weapons to unlock it", null)]
    [InlineData(4, "Abilities/Drum", 1, "This ability is not available. Please buy all previous abilities to unlock it", null)]
    [InlineData(5, "Hats/OrganicType1", 1, null, "500")]
    [InlineData(1, "Weapons/Gloves", 1, null, "1000")]
    [InlineData(4, "Abilities/Drum", 0, null, "500")]
    public void ALockedElementIsNotAvailableAndTooLittleDnaOpensTheNotEnoughMenu(int tab, string drum, int steps, string message, string cost)
    {
        // With 100 DNA, two steps on a skin or weapon drum (one on the ability drum) reach an
        // element whose predecessor is not owned, so the dialog shows the lock message without
        // ButOk. One step (none for abilities) reaches a priced element, and NoEnoughMoney shows
        // its cost. No case spends DNA.
        Open(tab, dna: 100);
        var d = Drum(drum);
        Step(d, steps);
        d.TryOnElement();
        Buy();
        Assert.Equal(message != null, Go("Canvas/Store/Dialog/Panel").activeSelf);
        Assert.Equal(cost != null, Go("Canvas/Store/NoEnoughMoney").activeSelf);
        if (message != null)
        {
            Assert.Equal(message, DialogText);
            Assert.False(Go("Canvas/Store/Dialog/Panel/ButOk").activeSelf);
        }
        else
        {
            Assert.Equal(cost + " <sprite name=DNAIcon>", NotEnoughCost);
            Assert.Equal("Watch video\n<size=20>(Get 1000 <sprite name=DNAIcon>)</size>", Scene.Get<MI_StoreSub_NoEnoughMoney>("Canvas/Store/NoEnoughMoney").txtButtonWatchVideo.text);
            Assert.Equal("Purchase\n<size=20>(Get 5000+ <sprite name=DNAIcon>)</size>", Scene.Get<MI_StoreSub_NoEnoughMoney>("Canvas/Store/NoEnoughMoney").txtButtonPurchase.text);
        }
        Assert.Equal(100, DNA);
    }

    [Theory]
    [InlineData(0, 1)]
    [InlineData(315, 0)]
    public void EveryFourthPurchaseShowsAnInterstitialUnlessAdsAreBoughtOff(int noAds, int shown)
    {
        // Four LVL points pay for four Speed upgrades. No interstitial may appear before the
        // fourth confirmed purchase, and then exactly one appears unless Data_NoAds holds 315.
        Open(0, lvl: 4);
        PlayerPrefs.SetInt("Data_NoAds", noAds);
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(0, AdNetwork.Ads.InterstitialsShown);
            Store.ClickOnBuyImproveParams((int)ImproveParams.ImproveParamTypes.Speed);
            Ok();
        }
        Assert.Equal(shown, AdNetwork.Ads.InterstitialsShown);
        // In both cases all four upgrades are saved, so the ad setting does not block a purchase.
        Assert.Equal(4, P.ImproveParam.GetImproveParam(ImproveParams.ImproveParamTypes.Speed));
    }

    [Fact]
    public void AWeaponIsBoughtUsedAndATriedOneIsPutBackOnLeavingTheTab()
    {
        Open(1, dna: 1000);
        // A remote update with more values than meshes uses the first ones and still reads every weapon.
        Scene.UpdateRemote("Gloves_Damage=10-12-14-16", "Stick_Damage=22-25-30");
        // Gloves gets four damage values and Stick three, so index 2 reads 14 and 30. Fun, left
        // out of the update, keeps a 5000 cost and 20 damage.
        Assert.Equal(14f, Weapons.WeaponsManager.Link.Guns[(int)Weapons.WeaponsManager.eType.Gloves].Params[2].Damage);
        Assert.Equal(30f, Weapons.WeaponsManager.Link.Guns[(int)Weapons.WeaponsManager.eType.Stick].Params[2].Damage);
        Mesh Gun() => P.Weapon.GetComponent<SkinnedMeshRenderer>().sharedMesh;
        // Two cards on Gloves 1 make it -20%, so its 1000 price becomes the 800 in the dialog, and
        // 1000 DNA leaves 200.
        P.LootboxData.AddWeaponDiscount(new Weapons.WeaponType(Weapons.WeaponsManager.eType.Gloves, 1), 2);
        Assert.Equal(5000, Weapons.WeaponsManager.Link.Guns[(int)Weapons.WeaponsManager.eType.Fun].Params[2].Cost);
        Assert.Equal(20f, Weapons.WeaponsManager.Link.Guns[(int)Weapons.WeaponsManager.eType.Fun].Params[2].Damage);
        var d = Drum("Weapons/Gloves");
        Step(d, 1);
        Assert.Equal("-20%", d.Cell[2].txtDiscount.text);
        d.TryOnElement();
        Assert.Equal("Gloves_1", Gun().name);
        Assert.Equal("+2", Store.UI.txtParamsImpact[(int)ImproveParams.ImproveParamTypes.WeaponDamage].text);
        Buy();
        Assert.Equal("Do you really want to buy this weapon for <color=#0180b5cc>800</color> <sprite name=DNAIcon>", DialogText);
        Ok();
        Assert.Equal(200, DNA);
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon_Bought_Gloves_1"));

        // Unlike a skin part, the bought weapon is not worn. Leaving the tab puts Gloves_0 back,
        // and only USE saves Weapon_SelectedView as 1.
        Store.ShowSkinPanelTab(5);
        Assert.Equal("Gloves_0", Gun().name);
        Store.ShowSkinPanelTab(1);
        d.TryOnElement();
        Assert.Equal("USE", Store.UI.txtButton.text);
        Buy();
        Assert.Equal(1, PlayerPrefs.GetInt("Weapon_SelectedView"));
        Assert.Equal("Gloves_1", Gun().name);
        Assert.True(d.Cell[2].objActived.activeSelf);
    }

    [Fact]
    public void AnAbilityIsBoughtThroughTheDialogThenSelectedWithoutASecondOne()
    {
        Open(4, dna: 2000);
        var d = Drum("Abilities/Drum");
        // The first ability sits at the drum's centre on opening, costs 500 and is selected once
        // bought, which leaves 1500.
        d.TryOnElement();
        Buy();
        Assert.Equal("Do you really want to buy this ability for <color=#0180b5cc>500</color> <sprite name=DNAIcon>?", DialogText);
        Ok();
        Assert.Equal(1500, DNA);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_Ability_Double_DNA"));
        Assert.True(d.Cell[2].objActived.activeSelf);                            // the selected one

        // One step reaches the acceleration ability, and its 1500 price uses up the remaining DNA.
        Step(d, 1);
        Assert.Equal("Run faster for 10 s", Store.UI.txtAbilityDescription.text);
        d.TryOnElement();
        Buy();
        Ok();
        Assert.Equal(0, DNA);
        // Once owned, trying it on shows USE, and Buy selects it and saves index 1 without a
        // dialog.
        d.TryOnElement();
        Assert.Equal("USE", Store.UI.txtButton.text);
        Buy();
        Assert.False(Go("Canvas/Store/Dialog/Panel").activeSelf);
        Assert.Equal(Abilities.eType.Acceleration, P.Abilities.selectedAbility);
        Assert.Equal(1, PlayerPrefs.GetInt("Data_SelectedAbility"));
    }

    [Theory]
    [InlineData(ImproveParams.ImproveParamTypes.Damage, "Damage", "1", "21", Ach.Wrestler)]
    [InlineData(ImproveParams.ImproveParamTypes.MaxHealth, "Health", "5", "105", Ach.Athlete)]
    [InlineData(ImproveParams.ImproveParamTypes.Speed, "Speed", "0.2", "7.2", Ach.Sprinter)]
    public void AStatUpgradeShowsItsGainSpendsALvlPointAndSavesIt(ImproveParams.ImproveParamTypes type, string name, string gain, string shown, Ach achievement)
    {
        // One LVL point buys exactly one upgrade. The dialog names the stat and its gain, and the
        // panel adds the gain at once to the base from the first test: 20+1, 100+5 and 7+0.2.
        Open(0, lvl: 1);
        Store.ClickOnBuyImproveParams((int)type);
        Assert.Equal("Do you really want to improve <color=#0180b5cc>" + name + "</color> by <color=#0180b5cc>" + gain +
            "\n</color>for <color=#0180b5cc>1</color> <sprite name=LVLIcon>?", DialogText);
        Ok();
        Assert.Equal(0, LVL);
        Assert.Equal(shown, Store.UI.txtParams[(int)type].text);              // at once, not on the next opening
        Assert.Equal(1, PlayerPrefs.GetInt("Data_Improve_" + type));
        Assert.Equal(1, P.AchievementData.GetProgress(achievement));

        // A second try with no points left opens NoEnoughMoney at a cost of one LVL point.
        Store.ClickOnBuyImproveParams((int)type);
        Assert.True(Go("Canvas/Store/NoEnoughMoney").activeSelf);
        Assert.Equal("1 <sprite name=LVLIcon>", NotEnoughCost);
    }

    [Fact]
    public void ExchangeStepsBothWaysShowsTheCostAndMovesBothCurrencies()
    {
        Open(0, dna: 1500, lvl: 2);
        var x = Scene.Get<MI_StoreCurrencyExchange>("Canvas/Store/CurrencyExchange");
        x.openExchangeMenu();
        EngineHost.RunFrames(1);
        // Argument 1 adds a step and 0 removes one, so two up and one down leave one LVL point for
        // 1000 DNA. Accepting gives 2500 DNA and 1 LVL and closes the panel.
        x.exchangeLVLToDNA(1);
        x.exchangeLVLToDNA(1);
        x.exchangeLVLToDNA(0);
        Assert.Equal("1000", x.TxtCount[0].text);
        Assert.Equal("It costs: 1 <sprite name=LVLIcon>", x.txtCosts.text);
        Assert.True(x.ObjInActive[1].activeSelf);
        x.exchangeMenuAccept();
        Assert.Equal((2500, 1), (DNA, LVL));
        Assert.False(x.gameObject.activeSelf);

        x.openExchangeMenu();
        EngineHost.RunFrames(1);
        x.exchangeLVLToDNA(1);                                                   // the other way starts again from 0
        // DNA to LVL costs 1500 DNA per point, which leaves 1000 DNA and 2 LVL. The Trader
        // progress of 2500 equals the 1000 DNA gained plus the 1500 spent.
        x.exchangeDNAToLVL(1);
        Assert.Equal("It costs: 1500 <sprite name=DNAIcon>", x.txtCosts.text);
        x.exchangeMenuAccept();
        Assert.Equal((1000, 2), (DNA, LVL));
        Assert.Equal(2500, P.AchievementData.GetProgress(Ach.Trader));
    }

    [Theory]
    [InlineData(true, "2 <sprite name=LVLIcon>")]
    [InlineData(false, "3000 <sprite name=DNAIcon>")]
    public void AnExchangeShortfallOpensTheNotEnoughMenuAndCancelClearsTheChoice(bool lvlToDna, string cost)
    {
        Open(0);
        var x = Scene.Get<MI_StoreCurrencyExchange>("Canvas/Store/CurrencyExchange");
        x.openExchangeMenu();
        EngineHost.RunFrames(1);
        // With no currency, two steps cost 2 LVL points or 3000 DNA, at 1 point or 1500 DNA per
        // step as in the exchange test, so accepting moves nothing and shows the shortfall.
        for (int i = 0; i < 2; i++) { if (lvlToDna) x.exchangeLVLToDNA(1); else x.exchangeDNAToLVL(1); }
        x.exchangeMenuAccept();
        Assert.True(Go("Canvas/Store/NoEnoughMoney").activeSelf);
        Assert.Equal(cost, NotEnoughCost);
        Assert.Equal((0, 0), (DNA, LVL));

        x.openExchangeMenu();
        EngineHost.RunFrames(1);
        x.exchangeLVLToDNA(1);
        x.exchangeMenuCancel();
        x.openExchangeMenu();
        EngineHost.RunFrames(1);
        Assert.Equal(new[] { "0", "0" }, x.TxtCount.Select(t => t.text));
        Assert.Equal("It costs: 0 <sprite name=DNAIcon>", x.txtCosts.text);
    }

    [Fact]
    public void VideosPayDnaInFallingStepsAndOneLvlPointAnHour()
    {
        Open(0);
        var ads = Store.StoreAds;
        // Each rewarded video pays less DNA than the one before (1000, then 500, then 150), and
        // each one counts toward Watcher.
        foreach (var total in new[] { 1000, 1500, 1650 })
        {
            ads.ClickOnWatchVideo();
            Assert.Equal(total, DNA);
        }
        Assert.Equal(3, P.AchievementData.GetProgress(Ach.Watcher));

        // With NoEnoughMoney opened for LVL points, a video pays one point. A second within the
        // hour is refused: the button shows the remaining 59 or 60 minutes, and neither LVL nor
        // Watcher changes.
        Store.ShowNoEnoughMenu(1, 1);
        ads.ClickOnWatchVideo();
        Assert.Equal(1, LVL);
        Store.ShowNoEnoughMenu(1, 1);
        Assert.Matches("^Watch video\n<size=15>\\(not available <color=#009000>(59|60)</color> min\\)</size>$",
            Scene.Get<MI_StoreSub_NoEnoughMoney>("Canvas/Store/NoEnoughMoney").txtButtonWatchVideo.text);
        ads.ClickOnWatchVideo();
        Assert.Equal(1, LVL);
        Assert.Equal(4, P.AchievementData.GetProgress(Ach.Watcher));
    }

    [Fact]
    public void AVideoThatIsNotReadyPaysNothing()
    {
        Open(0);
        AdNetwork.Ads.RewardedReady = false;
        Store.StoreAds.ClickOnWatchVideo();
        Assert.Equal(0, DNA);
        Assert.Equal(0, P.AchievementData.GetProgress(Ach.Watcher));
    }

    [Fact]
    public void ASkinSetIsGivenOnlyWhenPaidEvenBeforeAnyStoreTabWasOpened()
    {
        Scene.Open();
        MI_Menu.Link.Achievements.Show();
        EngineHost.RunFrames(1);
        // The set offer is reached from the achievements lootbox button before any store tab was
        // shown, and it must open the InAppPurchase panel inside the store.
        MI_Menu.Link.Achievements.ClickOnLootboxButton(0);
        Scene.Get<MI_AchievementsInfoDialog>("Canvas/Achievements/InfoDialog").OnClickAcceptOffer();
        EngineHost.RunFrames(1);
        var iap = Scene.Get<MI_SubMenuInAppPurchase>("Canvas/Store/InAppPurchase");
        Assert.True(iap.gameObject.activeInHierarchy);
        iap.ClickOnTab(2);
        Assert.Equal(new[] { "+1.6", "+12", "+0.4" }, iap.IAPSetsSettings[0].ImpactParams.Select(t => t.text));

        iap.BuySkinSet(0);
        Assert.False(P.Skin.IsElementBought(eSkinElement.Body, eSkinCategory.Organic, eSkinType.Type1, 2));
        Assert.Equal(0, P.AchievementData.GetProgress(Ach.Fan));

        // Until AnswerPaid is set, BuySkinSet gives nothing. Once paid, set 0 gives parts 0 to 2
        // of ForeLimbs, Body and HindLimbs in Organic Type1 and counts once toward Fan.
        Billing.Store.AnswerPaid = true;
        Store.OpenInAppPurchaseMenu(2);
        iap.BuySkinSet(0);
        EngineHost.RunFrames(1);
        Assert.Empty(EngineHost.Errors);
        foreach (var part in new[] { eSkinElement.ForeLimbs, eSkinElement.Body, eSkinElement.HindLimbs })
            for (int i = 0; i < 3; i++)
                Assert.Equal(1, PlayerPrefs.GetInt("Data_SkinBought_" + part + "_Organic_Type1_" + i));
        Assert.Equal(1, P.AchievementData.GetProgress(Ach.Fan));
        Assert.True(Drum("AllSkinElements/Body/OrganicType1").Cell[4].objActived.activeSelf);
    }

    [Fact]
    public void OwningAPartOfASetAsksFirstAndOkBuysIt()
    {
        Open(0);
        Billing.Store.AnswerPaid = true;
        // Owning one part of set 1 beforehand makes the purchase ask for confirmation, with no Fan
        // progress until Ok. Accepting buys the set and closes the panel.
        P.Skin.GiveSkinElement(Part(eSkinElement.Misc, eSkinType.Type2, 2));
        Store.OpenInAppPurchaseMenu(2);
        var iap = Scene.Get<MI_SubMenuInAppPurchase>("Canvas/Store/InAppPurchase");
        iap.BuySkinSet(1);
        Assert.Equal("You already have one or more parts of this set. Do you want to purchase it anyway?", iap.Dialog.txtDialog.text);
        Assert.Equal(0, P.AchievementData.GetProgress(Ach.Fan));
        iap.Dialog.OnClickAcceptOffer();
        Assert.True(P.Skin.IsElementBought(eSkinElement.HindLimbs, eSkinCategory.Organic, eSkinType.Type2, 2));
        Assert.Equal(1, P.AchievementData.GetProgress(Ach.Fan));
        Assert.False(iap.gameObject.activeSelf);
    }

    [Fact]
    public void APaidStarterPackGivesItsPartsCurrencyAndRareLootboxes()
    {
        Open(0);
        Billing.Store.AnswerPaid = true;
        Store.OpenInAppPurchaseMenu(1);
        // The starter pack is bought directly through the IAP manager, bypassing the panel's
        // buttons, and pays 5000 DNA, 5 LVL, three Type3 lootboxes and a Body part.
        Scene.Get<MI_SubMenuInAppPurchase>("Canvas/Store/InAppPurchase").IAPManager.BuyProductID(IAP.InAppManager.pStarterPack[0]);
        Assert.Equal((5000, 5), (DNA, LVL));
        Assert.Equal(3, P.LootboxData.GetCountLootBox(LootboxManager.eType.Type3));
        Assert.True(P.Skin.IsElementBought(eSkinElement.Body, eSkinCategory.Organic, eSkinType.Type2, 0));
        Assert.Equal(1, P.AchievementData.GetProgress(Ach.Fan));
        Assert.Empty(EngineHost.Errors);
    }
}
