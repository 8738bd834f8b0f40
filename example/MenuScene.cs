// The menu scene ("Menu", scene index 0): the player's monster on its stand, the managers, cameras and
// the canvas with every menu screen, as the Inspector would have set them up. MI_Menu hides all
// screens but the main menu when the scene starts.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;
using TMPro;
using static Build;
using B = Build;

/// <summary>
/// Static builder for the menu scene. Build creates every object in one pass, and the private
/// helpers below each return the component that MI_Menu or a parent screen keeps a reference to.
/// </summary>
public static class MenuScene
{
    // Keeps a child shown while the animator is in one of the states (what the clips show and hide).
    public class Shows : StateMachineBehaviour
    {
        /// <summary>
        /// Path passed to Transform.Find on the animator's own object. It must match a child's name
        /// exactly, as "Settings" and "Card" do below, so renaming that child breaks the lookup.
        /// </summary>
        public string Child;
        public string[] States;
        public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
            // Only the base layer counts. The child becomes active when the entered state's name
            // is in States and inactive for any other state that runs this behaviour.
            if (layerIndex == 0) animator.transform.Find(Child).gameObject.SetActive(States.Any(stateInfo.IsName));
        }
    }

    /// <summary>
    /// Order matters: the player is made before Managers(), and MI_Menu is added before the screens
    /// that it is handed.
    /// </summary>
    public static void Build()
    {
        // The monster's stands: main menu and store (3D world, outside the canvas).
        var world = Obj("World").transform;
        // The two spots are where the monster is parented: MainMenu and Store each receive one as
        // parentForPlayer.
        var menuSpot = Obj("MenuSpot", world).transform;
        var storeSpot = Obj("StoreSpot", world).transform;
        B.Player(menuSpot);
        // The chest holds two renderer children, closed and opened, and BonusChestManager gets
        // both of them.
        var chest = Obj("Chest", world);
        var closed = New<SkinnedMeshRenderer>("Closed", chest.transform, r => r.sharedMesh = B.Mesh("ChestClosed")).gameObject;
        var opened = New<SkinnedMeshRenderer>("Opened", chest.transform, r => r.sharedMesh = B.Mesh("ChestOpened")).gameObject;
        chest.Add<BonusChestManager>(c => { c.objChestClosed = closed; c.objChestOpened = opened; });
        New<SkinnedMeshRenderer>("LootboxStone", world, r => r.sharedMesh = B.Mesh("LootboxStone"));

        Managers();
        // Passed on to Store and then to InAppPurchase, which stores it as IAPManager for the buy
        // buttons.
        var iap = New<IAP.InAppManager>("IAP", null);

        var cams = Obj("Cameras").transform;
        // The only tagged camera. The others come from Cam, untagged, under the same Cameras root.
        New<Camera>("Main", cams, null, "MainCamera");
        Camera Cam(string name) => New<Camera>(name, cams);
        var sceneCam = Cam("Scene");
        // Player and store cameras are kept as GameObjects because the menus take them as
        // GameObject arrays. The rest stay Camera references.
        var playerCam = Cam("Player").gameObject;
        var storeCam = Cam("Store").gameObject;
        var lootboxCam = Cam("Lootbox");
        var chestCam = Cam("Chest");

        var canvasGo = Obj("Canvas");
        canvasGo.Add<Canvas>();                         // Screen Space - Overlay: a pointer's screen pixels are canvas units
        var menu = canvasGo.Add<MI_Menu>();             // first, so its Awake comes before the screens'
        var canvas = canvasGo.transform;

        // Each screen becomes a child of the canvas in this order. The lootbox camera is shared by
        // the lootbox screen and the achievements screen.
        menu.Main = MainMenu(canvas, sceneCam, playerCam, menuSpot);
        menu.GameMode = GameModeMenu(canvas, playerCam);
        menu.Store = Store(canvas, storeCam, storeSpot, iap);
        menu.OpenLootbox = OpenLootbox(canvas, lootboxCam);
        menu.OpenChest = OpenChest(canvas, chestCam);
        menu.Achievements = Achievements(canvas, lootboxCam, menu);
        // The button lambdas read menu.OfferWall when clicked, so they use the component assigned
        // on this line.
        menu.OfferWall = New<MI_OfferWall>("OfferWall", canvas);
        B.Text("Text", menu.OfferWall.transform, "Special offer: DNA for a video, or the starter pack");
        B.Button("ButGet", menu.OfferWall.transform, () => menu.OfferWall.ClickOnGetReward(), "GET REWARD");
        B.Button("ButBuy", menu.OfferWall.transform, () => menu.OfferWall.ClickOnBuy(), "BUY");
        Popups(canvas);
        New<AchievTest>("AchievTest", null);      // the developers' tool: AchievType and Progress, then GiveAchiev
    }

    /// <summary>
    /// Builds the main screen under the canvas and wires its buttons to MI_MenuMain's click
    /// handlers.
    /// </summary>
    static MI_MenuMain MainMenu(Transform canvas, Camera sceneCam, GameObject playerCam, Transform spot)
    {
        var go = Obj("MainMenu", canvas);
        var m = go.Add<MI_MenuMain>();
        var t = go.transform;
        B.Button("ButPlay", t, () => m.ClickOnPlay(), "PLAY");
        var tips = Obj("Tips", t);
        B.Text("Text", tips.transform, "Tap the monster, the stone or the chest");
        // Empty holder here; the Image and InputField are added to it further down.
        var name = Obj("NickName", t);
        var panel = Obj("ButtonsPanel", t);
        // Each trigger leads to its state. With both Shows behaviours running, Settings_Show shows
        // Settings and hides Contacts, and the Hide triggers return to Idle.
        panel.Anim(new RuntimeAnimatorController().Trigger("Settings_Show", "Settings_Show").Trigger("Settings_Hide", "Idle")
            .Trigger("Contacts_Show", "Contacts_Show").Trigger("Contacts_Hide", "Idle")
            .Behaviour(new Shows { Child = "Settings", States = new[] { "Settings_Show" } })
            .Behaviour(new Shows { Child = "Contacts", States = new[] { "Contacts_Show" } }));
        B.Button("ButSettings", panel.transform, () => m.ClickOnSettingsButton());
        B.Button("ButContacts", panel.transform, () => m.ClickOnContactsButton());
        // Names must stay "Settings" and "Contacts" because the Shows behaviours find them by
        // name. They start inactive, so the panel opens closed.
        var settings = Obj("Settings", panel.transform, null, false).transform;
        var contacts = Obj("Contacts", panel.transform, null, false).transform;
        B.Button("ButFacebook", contacts, () => m.ClickOnFacebookbutton(), "Facebook");
        B.Button("ButMoreGames", settings, () => m.ClickOnMoreGames(), "More games");
        B.Button("ButRate", settings, () => m.ClickOnRateGame(), "Rate us");
        B.Button("ButDailyReward", t, () => m.ClickOnDailyReward(), "Daily chest");
        m.SceneCamera = sceneCam;
        m.PlayerMenuCamera = new[] { playerCam };
        m.objTips = tips;
        // The sound button's own Image is what gets swapped. sprSound is indexed as [on, off] by
        // name.
        m.imgSoundSpr = B.Button("ButSound", t, () => m.ClickOnChangeSoundSettings()).GetComponent<Image>();
        m.sprSound = Sprs("SoundOn", "SoundOff");
        // Starts inactive under the main screen.
        m.DailyRewardMenu = New<RewardUIController>("DailyReward", t, null, null, false);
        // The InputField shares the object of the Image it sits on.
        m.inptInputName = name.Add<Image>(i => i.sprite = Spr("NickNameField")).gameObject.Add<InputField>();
        m.txtPlayerNickNameField = B.Text("Text", name.transform);
        m.parentForPlayer = spot;
        // Picks up the Animator that Anim added to the panel above.
        m.animatorButtonsPanel = panel.GetComponent<Animator>();
        return m;
    }

    /// <summary>
    /// Builds the mode selection, with one button per mode, plus a loading panel.
    /// </summary>
    static MI_MenuGameMode GameModeMenu(Transform canvas, GameObject playerCam)
    {
        var m = New<MI_MenuGameMode>("GameMode", canvas);
        var select = Obj("Select", m.transform);
        var modes = Obj("Modes", select.transform);
        // foreach gives each iteration its own variable, so each lambda passes its own mode, for
        // example "Survive" for the second button.
        foreach (var mode in new[] { "Classic", "Survive", "Scavenger" })
            B.Button("But" + mode, modes.transform, () => m.ChooseGameMode(mode), mode);
        var loading = Obj("Loading", m.transform);
        B.Text("Text", loading.transform, "Loading...");
        m.PlayerCameraGameMode = new[] { playerCam };
        // Modes is a child of Select, so hiding GameModeInterface also hides the mode buttons.
        m.GameModeInterface = select;
        m.ChangeGameModeInterface = modes;
        m.LoadingInterface = loading;
        return m;
    }

    /// <summary>
    /// Builds the store screen. MI_MenuStore and MI_StoreUI sit on one object, with tabs, stats,
    /// sub-menus and a dialog as children.
    /// </summary>
    static MI_MenuStore Store(Transform canvas, GameObject storeCam, Transform spot, IAP.InAppManager iap)
    {
        var go = Obj("Store", canvas);
        var s = go.Add<MI_MenuStore>();
        var ui = go.Add<MI_StoreUI>();
        var t = go.transform;
        // Parent null makes it a root object, outside the canvas.
        s.StoreAds = New<MI_StoreAds>("StoreAds", null);    // always active: the offer wall plays its video before the store was ever shown
        s.PlayerStoreCamera = new[] { storeCam };
        s.parentForPlayer = spot;
        s.UI = ui;
        New<MI_StoreRotatePlayer>("RotatePanel", t);

        // Tabs, one panel and one button per MI_MenuStore.eDrumTab, in that order.
        var tabs = Obj("Tabs", t).transform;
        var tabButtons = Obj("TabButtons", t).transform;
        // ForEach walks eDrumTab in value order, so i is the tab's position. Panel i, button i and
        // PanelDrums[i] all line up.
        ui.PanelDrums = ForEach<MI_MenuStore.eDrumTab, PanelDrums>((tab, i) =>
        {
            var panel = Obj(tab.ToString(), tabs, null, i == 0);   // the first tab's panel is left shown in the scene
            B.Button(tab.ToString(), tabButtons, () => s.ShowSkinPanelTab(i));
            // Button i is always tabButtons' i-th child, because exactly one button is added per
            // step, in order.
            return new PanelDrums { DrumTabPanel = panel, DrumButton = tabButtons.GetChild(i).GetComponent<Image>(), Drum = TabDrums(tab, panel.transform) };
        });
        ui.sprActiveButton = Spr("TabActive");
        ui.sprActiveInButton = Spr("TabInactive");
        // Indexing by (int)Abilities holds only while eDrumTab's values run 0, 1, 2… in ForEach
        // order.
        ui.txtAbilityDescription = B.Text("Description", ui.PanelDrums[(int)MI_MenuStore.eDrumTab.Abilities].DrumTabPanel.transform);
        // ElementAtOrDefault gives null past the three texts, so a fourth ability (i = 3) falls
        // back to its enum name.
        ui.AbilitiesDescription = ForEach<Abilities.eType, string>((a, i) => new[] {
            "Double DNA for every food for 10 s", "Run faster for 10 s", "Restore health for 10 s" }.ElementAtOrDefault(i) ?? a.ToString());

        // Stats of the monster and what the selected element would change (by ImproveParamTypes).
        var stats = Obj("Params", t).transform;
        // Both arrays line up with statNames. txtParams holds only the first three, and
        // txtParamsImpact has null at index 3 (Misc).
        string[] statNames = { "Damage", "Health", "Speed", "Misc", "WeaponDamage" };
        ui.txtParams = statNames.Take(3).Select(n => B.Text(n, stats)).ToArray();
        ui.txtParamsImpact = statNames.Select((n, i) => i == 3 ? null : B.Text(n + "Impact", stats)).ToArray();
        ui.txtLVLPointsCost = B.Text("LVLPointsCost", stats);
        var improve = Obj("Improve", t).transform;
        // Each button passes its parameter's int value to ClickOnBuyImproveParams.
        foreach (var p in new[] { ImproveParams.ImproveParamTypes.Damage, ImproveParams.ImproveParamTypes.MaxHealth, ImproveParams.ImproveParamTypes.Speed, ImproveParams.ImproveParamTypes.WeaponDamage })
            B.Button("But" + p, improve, () => s.ClickOnBuyImproveParams((int)p), "+ " + p);
        ui.txtButton = B.Button("ButBuy", t, () => s.ClickOnBuyOrPlayButton()).gameObject.Add<Text>(x => x.text = "PLAY");
        B.Button("ButBack", t, () => s.BackToMenu(), "Back");
        // SubMenu[2] is read only at click time; it is the exchange object assigned further down.
        B.Button("ButExchange", t, () => s.SubMenu[2].GetComponent<MI_StoreCurrencyExchange>().openExchangeMenu(), "Exchange");
        B.Button("ButShop", t, () => s.OpenInAppPurchaseMenu(0), "Shop");

        // The dialog gets a link back to the store so its handlers can reach it.
        s.Dialog = Dialog<MI_StoreInfoDialog>("Dialog", t);
        s.Dialog.StoreMenu = s;

        // Sub-menus, by MI_MenuStore.eSubMenu.
        var noMoney = Obj("NoEnoughMoney", t, null, false);
        // The setter creates both buttons and captures n, the sub-menu component, for the purchase
        // click.
        noMoney.Add<MI_StoreSub_NoEnoughMoney>(n =>
        {
            n.txtButtonWatchVideo = B.Tmp("Text", B.Button("ButWatchVideo", noMoney.transform, () => s.StoreAds.ClickOnWatchVideo()).transform);
            n.txtButtonPurchase = B.Tmp("Text", B.Button("ButPurchase", noMoney.transform, () => n.ClickOnPurchase()).transform);
        });
        // Tagged TextCost and not kept in a field.
        B.Tmp("Cost", noMoney.transform, "", "TextCost");
        B.Button("ButClose", noMoney.transform, () => s.HideAllSubMenu(), "Close");
        // List order is the sub-menu index: 0 not enough money, 1 in-app purchases, 2 exchange.
        s.SubMenu = new[] { noMoney, InAppPurchase(t, iap), Exchange(t) }.ToList();
        // Both fields point to the same component, the one on SubMenu[1].
        s.subPurchaseMenu = s.subInAppPurchases = s.SubMenu[1].GetComponent<MI_SubMenuInAppPurchase>();
        return s;
    }

    // The drums of a store tab: skin tabs one per category and type (the all-skins tab a page of
    // them per body part), weapons one per gun, abilities one.
    static StoreDrum[] TabDrums(MI_MenuStore.eDrumTab tab, Transform panel)
    {
        // Flattens category and type into one index. With 3 types per category, i = 4 gives
        // category 1 and type 1, named as the two enum names joined with no separator.
        var types = Enumerable.Range(0, GameConstants.FORM_COUNT_CATEGORIES * GameConstants.FORM_COUNT_TYPES_IN_CATEGORY)
            .Select(i => ((MonsterSkin.eSkinCategory)(i / GameConstants.FORM_COUNT_TYPES_IN_CATEGORY)).ToString() + ((MonsterSkin.eSkinType)(i % GameConstants.FORM_COUNT_TYPES_IN_CATEGORY))).ToArray();
        switch (tab)
        {
            case MI_MenuStore.eDrumTab.AllSkinElements:
                // The pages first, so their drums wake before the pager fills them.
                var pages = ForEach<MI_MenuStore.eSubSkinTab, GameObject>((p, i) => Obj(p.ToString(), panel));
                // Every page gets one drum per category/type. The result is page after page, pages
                // × types drums in all.
                var drums = pages.SelectMany(p => types.Select(n => Drum(n, p.transform))).ToArray();
                var pager = Obj("Pager", panel).transform;
                // The scroll snap pages through the objects in ChildObjects, with next and
                // previous buttons wired to it.
                var snap = pager.gameObject.Add<HorizontalScrollSnap>();
                snap.ChildObjects = pages;
                snap.NextButton = B.Button("ButNext", pager, () => snap.NextScreen()).gameObject;
                snap.PrevButton = B.Button("ButPrev", pager, () => snap.PreviousScreen()).gameObject;
                snap.GoToScreen(1);                         // the starting screen set in the Inspector
                var points = Obj("Points", pager).transform;
                var handler = pager.gameObject.Add<Menu.Store.AllSkinElementsHandler>(h =>
                {
                    // One dot per page, in page order, named after its page.
                    h.Points = pages.Select(p => B.Image(p.name, points)).ToArray();
                    h.sprPoints = Sprs("Point", "PointActive");
                });
                // The new page number is ignored; the handler is only told that the page changed.
                snap.OnSelectionPageChangedEvent.AddListener(p => handler.OnChangedTab());
                return drums;
            case MI_MenuStore.eDrumTab.Weapons:
                // One drum per weapon type, named after it.
                return ForEach<Weapons.WeaponsManager.eType, StoreDrum>((w, i) => Drum(w.ToString(), panel));
            case MI_MenuStore.eDrumTab.Abilities:
                return new[] { Drum("Drum", panel) };
            case MI_MenuStore.eDrumTab.Satellites:
                // No drums for this tab.
                return new StoreDrum[0];
            default:
                // Skin tabs: one drum per category/type, directly on the tab panel.
                return types.Select(n => Drum(n, panel)).ToArray();
        }
    }

    // A store drum: five visible cells (the middle one selected) and two extra ones, scrolled by its animator.
    static StoreDrum Drum(string name, Transform parent)
    {
        // Builds one drum: a cell per eDrumElement, cost texts, scrolling, and up, down and try-on
        // buttons.
        var go = Obj(name, parent);
        go.Add<RectTransform>();                        // dragged: StoreDrumScrolling reads the pointer in its rect
        // Both scroll triggers and both return triggers lead back to Idle through their states.
        // StoreDrumStateMachine runs on this controller.
        go.Anim(new RuntimeAnimatorController().Trigger("Scroll_Top", "ScrollTop").Trigger("Scroll_Down", "ScrollDown")
            .Trigger("EndAnimation", "Idle").Trigger("ReturnBack", "Idle").Behaviour(new StoreDrumStateMachine()));
        // Cells are built in GetNames order, which is value order, so the (int)eDrumElement index
        // used below reaches the matching cell.
        var cells = Enum.GetNames(typeof(StoreDrum.eDrumElement)).Select(n =>
        {
            var c = Obj(n, go.transform);
            // Card count holder, hidden until needed.
            var cards = Obj("Cards", c.transform, null, false);
            return new DrumElement
            {
                obj = c, backimg = c.Add<Image>(), img = B.Image("Icon", c.transform),
                objActived = B.Image("Worn", c.transform, "Worn", false).gameObject,
                objLocked = B.Image("Locked", c.transform, "Lock", false).gameObject,
                objCards = cards, txtCardsCount = B.Text("Count", cards.transform),
                txtDiscount = B.Text("Discount", c.transform, "", null, false),
            };
        }).ToArray();
        // Only the middle cell gets an Outline, disabled at start.
        cells[(int)StoreDrum.eDrumElement.Middle].obj.Add<UnityEngine.UI.Outline>(o => o.enabled = false);
        // Level-point cost holder, hidden until needed.
        var costLvl = Obj("CostLVLPoints", go.transform, null, false);
        var d = go.Add<StoreDrum>(x =>
        {
            x.Cell = cells;
            x.sprEmpty = Spr("CellEmpty");
            x.sprBackBought = Spr("CellBought");
            x.sprBackAvailable = Spr("CellAvailable");
            x.sprBackUnAvailable = Spr("CellUnavailable");
            x.txtCostDNA = B.Text("CostDNA", go.transform);
            x.objCostLVLPoints = costLvl;
            x.txtCostLVLPoints = B.Text("Text", costLvl.transform);
        });
        // The buttons look up StoreDrumScrolling at click time: false scrolls one step up, true
        // one step down.
        go.Add<StoreDrumScrolling>();
        B.Button("ButUp", go.transform, () => go.GetComponent<StoreDrumScrolling>().ScrollOnOneStep(false));
        B.Button("ButDown", go.transform, () => go.GetComponent<StoreDrumScrolling>().ScrollOnOneStep(true));
        // d is assigned before any click can run this lambda.
        B.Button("ButTryOn", go.transform, () => d.TryOnElement());
        return d;
    }

    /// <summary>
    /// Builds the hidden in-app purchase sub-menu: three tabs, starter pack, skin sets and a
    /// dialog.
    /// </summary>
    static GameObject InAppPurchase(Transform store, IAP.InAppManager iap)
    {
        var go = Obj("InAppPurchase", store, null, false);
        var tabs = Obj("Tabs", go.transform).transform;
        var m = go.Add<MI_SubMenuInAppPurchase>();
        m.IAPManager = iap;
        m.Dialog = Dialog<MI_IAPDialog>("Dialog", go.transform);
        // Only the Lootboxes tab starts shown.
        m.objTabs = new[] { "Lootboxes", "Currency", "SkinSets" }.Select(n => Obj(n, tabs, null, n == "Lootboxes")).ToArray();
        // A for loop shares i across iterations, so it is copied into tab. Without the copy, every
        // button would pass 3.
        for (int i = 0; i < m.objTabs.Length; i++) { int tab = i; B.Button("Tab" + m.objTabs[i].name, go.transform, () => m.ClickOnTab(tab)); }
        // Placed in the Currency tab; it buys the first id in pStarterPack.
        B.Button("ButStarterPack", m.objTabs[1].transform, () => m.IAPManager.BuyProductID(IAP.InAppManager.pStarterPack[0]), "Starter pack");
        // One set per row of pSkinSet. Type index cycles by i % 3 (set 3 uses type 0), and each
        // set uses the type's last element.
        m.IAPSetsSettings = Enumerable.Range(0, IAP.InAppManager.pSkinSet.GetLength(0)).Select(i =>
        {
            var set = Obj("Set" + i, m.objTabs[2].transform).transform;
            B.Button("ButBuy", set, () => m.BuySkinSet(i), "Buy set");
            return new MI_SubMenuInAppPurchase.IAPSets
            {
                Identifier = new ActiveMonsterSkinElement(MonsterSkin.eSkinCategory.Organic, (MonsterSkin.eSkinType)(i % 3), GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE - 1),
                ImpactParams = new[] { "Damage", "Health", "Speed" }.Select(n => B.Text(n, set)).ToArray(),
            };
        }).ToArray();
        // A single starter pack entry.
        m.IAPStarterPackSettings = new[] { new MI_SubMenuInAppPurchase.IAPStarterPack
            { Skin = new ActiveMonsterSkinElement(MonsterSkin.eSkinCategory.Organic, MonsterSkin.eSkinType.Type2, 0), DNA = 5000, LVLPoints = 5, RareLootboxes = 3 } };
        B.Button("ButClose", go.transform, () => m.Hide(), "Close");
        return go;
    }

    /// <summary>
    /// Builds the hidden currency exchange sub-menu, with a row for each direction.
    /// </summary>
    static GameObject Exchange(Transform store)
    {
        var go = Obj("CurrencyExchange", store, null, false);
        var t = go.transform;
        var e = go.Add<MI_StoreCurrencyExchange>();
        var lvl = Obj("LVLToDNA", t).transform;
        var dna = Obj("DNAToLVL", t).transform;
        // Index 0 is the level-to-DNA row and index 1 the DNA-to-level row, in both arrays.
        e.TxtCount = new[] { B.Text("Count", lvl, "0"), B.Text("Count", dna, "0") };
        e.ObjInActive = new[] { B.Image("Inactive", lvl, "Inactive", false).gameObject, B.Image("Inactive", dna, "Inactive", false).gameObject };
        // The argument is the direction: 0 for minus, 1 for plus.
        B.Button("ButMinus", lvl, () => e.exchangeLVLToDNA(0), "-");
        B.Button("ButPlus", lvl, () => e.exchangeLVLToDNA(1), "+");
        B.Button("ButMinus", dna, () => e.exchangeDNAToLVL(0), "-");
        B.Button("ButPlus", dna, () => e.exchangeDNAToLVL(1), "+");
        e.txtCosts = B.Tmp("Cost", t);
        B.Button("ButAccept", t, () => e.exchangeMenuAccept(), "OK");
        B.Button("ButCancel", t, () => e.exchangeMenuCancel(), "Cancel");
        return go;
    }

    // A loot-box card: background, prize icon and the amount (3D, shown by the box's animator).
    static MI_MenuOpenLootbox.PrizeCard Card(Transform parent)
    {
        // Starts hidden. It must be named "Card" and sit under the animated box, so the Shows
        // behaviour can toggle it.
        var card = Obj("Card", parent, null, false).transform;
        return new MI_MenuOpenLootbox.PrizeCard
        {
            Background = New<SpriteRenderer>("Background", card),
            Icon = New<SpriteRenderer>("Icon", card),
            Text = New<TextMeshPro>("Text", card),
        };
    }

    // The screen parts the loot box and the chest share.
    static T BoxMenu<T>(string name, Transform canvas, RuntimeAnimatorController controller, Action<T, GameObject> set) where T : MI_MenuOpenLootbox
    {
        // Shared fields are filled before set runs, so the callbacks can use them; the chest sets
        // txtInformationText.text, for example.
        var go = Obj(name, canvas);
        var m = go.Add<T>();
        var box = Obj("Box", go.transform);
        // The animator sits on Box, the Card's parent, which is where Shows looks for "Card".
        box.Anim(controller);
        m.objActionObject = box;
        m._PrizeCard = Card(box.transform);
        m.txtInformationText = B.Text("Info", go.transform);
        m.txtDNAcount = B.Text("DNA", go.transform, "0");
        m.txtLVLPointscount = B.Text("LVLPoints", go.transform, "0");
        set(m, box);
        return m;
    }

    static MI_MenuOpenLootbox OpenLootbox(Transform canvas, Camera cam)
    {
        // States of AnimOpenLootbox, Idle first (the default state); the events sit on resting states.
        var c = new RuntimeAnimatorController().Trigger("Move", "Moving").Trigger("ShowCard", "ShowCard").Trigger("HideLootbox", "Hided")
            .Trigger("HideCardDNA", "HideCard").Trigger("HideCardLVLPoints", "HideCard").Trigger("HideCardSkinElement", "HideCard").Trigger("HideCardWeapon", "HideCard")
            .State("Idle", null, "OnStartMainIdleAnimation").State("Moving", "Opened").State("Opened", null, "OnLootboxStopMoving")
            .State("ShowCard", "CardShowed").State("CardShowed", null, "OnPrizeCardShowed")
            .State("HideCard", "CardHided").State("CardHided", null, "OnPrizeCardHided")
            .State("Hided", "Idle", "OnLootboxtStartIdleAnimation")
            .Behaviour(new Shows { Child = "Card", States = new[] { "ShowCard", "CardShowed", "HideCard" } });
        return BoxMenu<MI_MenuOpenLootbox>("OpenLootbox", canvas, c, (m, b) =>
        {
            b.Add<AnimOpenLootbox>();
            m.meshActionObject = New<SkinnedMeshRenderer>("Mesh", b.transform);
            m.LootboxCamera = cam;
            m.InfoDialog = Dialog<MI_LooboxInfoDialog>("InfoDialog", m.transform);
            // One button whose Image switches between the open-lootbox sprite and the next-card
            // sprite.
            m.imgButtonOpenLBOrNextCard = B.Button("ButOpen", m.transform, () => m.ClickOnOpenLootbox()).GetComponent<Image>();
            m.sprButtonOpenLootbox = Spr("ButOpenLootbox");
            m.sprButtonNextCardInLootbox = Spr("ButNextCard");
            B.Button("ButOpenAll", m.transform, () => m.ClickOnOpenAllLootboxes(), "Open all");
            // 0 goes with the Workshop label and 1 with Back.
            B.Button("ButToStore", m.transform, () => m.ClickOnCloseMenu(0), "Workshop");
            B.Button("ButBack", m.transform, () => m.ClickOnCloseMenu(1), "Back");
        });
    }

    static MI_MenuOpenChest OpenChest(Transform canvas, Camera cam)
    {
        // The card is shown while the chest is Opening or Opened.
        var c = new RuntimeAnimatorController().Trigger("Open", "Opening").State("Idle", null).State("Opening", "Opened", "OnPrizeCardShowed")
            .Behaviour(new Shows { Child = "Card", States = new[] { "Opening", "Opened" } });
        return BoxMenu<MI_MenuOpenChest>("OpenChest", canvas, c, (m, b) =>
        {
            b.Add<AnimOpenChest>();
            New<SkinnedMeshRenderer>("Mesh", b.transform, r => r.sharedMesh = B.Mesh("DailyChest"));
            m.objChest = b;
            // The chest screen uses one camera for both fields.
            m.SceneCamera = m.LootboxCamera = cam;
            m.txtInformationText.text = "Tap the chest to open it";
            B.Button("ButChest", m.transform, () => m.TapToChest());
            m.objAdsButton = B.Button("ButAds", m.transform, () => m.ClickOnButtonRewardMoreChest(), "Watch a video: one more prize").gameObject;
            m.objStoreButton = B.Button("ButStore", m.transform, () => m.ClickOnButtonBackToStore(), "Workshop").gameObject;
            B.Button("ButClose", m.transform, () => { m.Hide(); MI_Menu.Link.Main.Show(); }, "Close");   // the prize card's close button
        });
    }

    static MI_MenuAchievements Achievements(Transform canvas, Camera cam, MI_Menu menu)
    {
        var go = Obj("Achievements", canvas, null, false);     // hidden in the scene: its Start finds the player when first shown
        var a = go.Add<MI_MenuAchievements>();
        var t = go.transform;
        a.LootboxCamera = cam;
        a.InfoDialog = Dialog<MI_AchievementsInfoDialog>("InfoDialog", t);
        a.trsAchievementsListContent = Obj("List", t).transform;
        a.sprProgressBar = Sprs("ProgressEmpty", "ProgressDone");
        a.sprBackAchievementNormal = Spr("AchievementBack");
        a.sprBackAchievementFinal = Spr("AchievementBackFinal");
        // Five icon backgrounds.
        a.sprIconBack = Enumerable.Range(0, 5).Select(i => Spr("IconBack" + i)).ToArray();
        var boxes = Obj("Lootboxes", t).transform;
        // One button per lootbox type, in enum order. Each keeps its count Text, and i tells the
        // click which type.
        a.txtLootboxCount = ForEach<LootboxManager.eType, Text>((l, i) =>
            B.Text("Count", B.Button(l.ToString(), boxes, () => a.ClickOnLootboxButton(i)).transform, "0"));
        // menu.Main is read at click time, after Build has assigned it.
        B.Button("ButBack", t, () => { a.Hide(); menu.Main.Show(); }, "Back");

        // The list item's template (a prefab: kept under an inactive root, copied into the list).
        var item = Obj("AchievementItem", Obj("Prefabs", null, null, false).transform);
        var it = item.transform;
        a.PrefabAchievementItem = item;
        item.Add<UIAchievementsItem>(u =>
        {
            // The setter runs after AddComponent, so the item's Image and children are created
            // after UIAchievementsItem.
            u.imgBackAchiev = item.Add<Image>();
            u.imgBackIcon = B.Image("IconBack", it);
            u.imgIcon = B.Image("Icon", it);
            u.txtName = B.Text("Name", it);
            u.txtDescription = B.Text("Description", it);
            var progress = Obj("Progress", it).transform;
            // Five level marks, hidden at start.
            u.imgProgressItems = Enumerable.Range(0, 5).Select(i => B.Image("Level" + i, progress, null, false)).ToList();
            u.imgAward = B.Image("Award", it);
            u.txtPickUp = B.Text("PickUp", it, "Take the reward!", null, false);
            B.Button("ButGrab", it, () => u.ClickOnGrabBonus());
        });
        return a;
    }

    /// <summary>
    /// Builds the rate popup and two recommendation popups, all hidden under one Popups object.
    /// </summary>
    static void Popups(Transform canvas)
    {
        var go = Obj("Popups", canvas);
        var rate = Obj("Rate", go.transform, null, false);
        B.Text("Text", rate.transform, "Do you like the game? Rate it!");
        go.Add<MarkController>(m => m.objMarkMenu = rate);
        // Goes through the static MarkController.Link, not the local component.
        B.Button("ButClose", rate.transform, () => MarkController.Link.clickOnButClose(), "Close");
        var fb = New<MI_RecomendationFacebook>("RecomFacebook", go.transform, null, null, false);
        B.Text("Text", fb.transform, "Follow us on Facebook!");
        B.Button("ButTry", fb.transform, () => fb.butTryFacebook(), "Open");
        B.Button("ButClose", fb.transform, () => fb.butCloseFacebook(), "Close");
        var game = New<MI_RecomendationGameMenu>("RecomGame", go.transform, null, null, false);
        B.Text("Text", game.transform, "Try our other game!");
        B.Button("ButTry", game.transform, () => game.butTrySpore3D(), "Play");
        B.Button("ButClose", game.transform, () => game.butCloseTrySpore3DMenu(), "Close");
        // RecommendationMenu gets both recommendation panels.
        go.Add<RecommendationMenu>(r => { r.Facebook = fb; r.GameMenu = game; });
    }

    // A dialog: the controller on an always-shown object, its panel (text, OK, Cancel) hidden until shown.
    static T Dialog<T>(string name, Transform parent) where T : DialogMenuController
    {
        // The OK and Cancel buttons use SendMessage by method name on this object. Renaming those
        // handlers cuts the link with no compile error, and Unity logs an error when no component
        // receives the message.
        var go = Obj(name, parent);
        var panel = Obj("Panel", go.transform, null, false);
        return go.Add<T>(d =>
        {
            d.objDialogPanel = panel;
            d.txtDialog = B.Tmp("Text", panel.transform);
            d.objButtonOk = B.Button("ButOk", panel.transform, () => go.SendMessage("OnClickAcceptOffer"), "OK").gameObject;
            d.objButtonCancel = B.Button("ButCancel", panel.transform, () => go.SendMessage("OnClickCancelOffer"), "Cancel").gameObject;
        });
    }
}
