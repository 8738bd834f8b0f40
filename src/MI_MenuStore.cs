/*
 * Runs the in-game store screen. It stages the Player model in front of the store cameras and
 * switches the drum tab panels held by UI. It also listens to drum selection events to track
 * ActualDrum and to label the main button PLAY, USE or BUY. ClickOnBuyOrPlayButton then branches
 * on ActualDrumTab: a worn or missing selection returns to the menu and starts Classic mode, and a
 * bought one is equipped. An affordable, available one is stored in ActualWannaBuyElement and
 * passed to Dialog for confirmation, and a shortfall opens the NoEnoughMoney sub-menu. The helpers
 * at the end compute preview stat impacts for skin elements.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using static Helper;
using eMode = GameMode.eGameMode;

public class MI_MenuStore : MonoBehaviour, IMenu 
{


    /// <summary>
    /// These values are also the indexes into UI.PanelDrums and the tabID sent by the tab buttons,
    /// so their order must match the panel order. Hats, Bodies and Clothes map to skin slots 0, 1
    /// and 2 in ClickOnBuyOrPlayButton.
    /// </summary>
    public enum eDrumTab
    {
        AllSkinElements,
        Weapons,
        Satellites,
        Misc,
        Abilities,
        Hats,
        Bodies,
        Clothes
    }

    /// <summary>
    /// These values index Player.Skin.TryOnSkinElement and are cast to MonsterSkin.eSkinElement, so
    /// ForeLimbs, Body and HindLimbs must stay at 0, 1 and 2.
    /// </summary>
    public enum eSubSkinTab
    {
        ForeLimbs,
        Body,
        HindLimbs,
    }

    /// <summary>
    /// Each value is the index of its GameObject in SubMenu, so that list must be filled in this
    /// order.
    /// </summary>
    public enum eSubMenu
    {
        NoEnoughMoney,
        InAppPurchase,
        CurrencyExchange,
        
    }

    public enum eInAppPurchaseMenu
    {
        Lootboxes,
        DNAOrLvlPoints
    }

    public Player Player;
    public GameObject [] PlayerStoreCamera;
    public Transform parentForPlayer;
    public MI_StoreUI UI;
    public MI_StoreInfoDialog Dialog;
    public MI_StoreAds StoreAds;
    public MI_SubMenuInAppPurchase subPurchaseMenu;
    /// <summary>
    /// NonSerialized keeps these public runtime fields out of Unity serialization and the
    /// Inspector. They hold the open tab, the drum that last reported a selection, and what a
    /// confirmation dialog is about to buy.
    /// </summary>
    [NonSerialized]
    public eDrumTab ActualDrumTab;
    [NonSerialized]
    public eSubSkinTab ActualSubSkinTab;
    [NonSerialized]
    public StoreDrum ActualDrum;
    [NonSerialized]
    public IDrumElement ActualWannaBuyElement;
    [NonSerialized]
    public ImproveParams.ImproveParamTypes ActualWannaBuyImproParams;
    public MI_SubMenuInAppPurchase subInAppPurchases;
    /// <summary>
    /// The list is indexed by eSubMenu, so ShowSubMenu and ShowNoEnoughMenu throw when an entry for
    /// a value is missing.
    /// </summary>
    public  List<GameObject> SubMenu = new List<GameObject>();

    void Awake ()
    {
        // The lookup by tag overrides any Inspector assignment of Player. The scene must contain a
        // Player-tagged object with a Player component, or every later Player access fails.
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
        // These subscriptions are paired with the removals in OnDestroy, so the static events stop
        // calling into this store once it is destroyed.
        GameInterfaceDelegates.OnDrumSelectedElement += OnDrumSelectedElement;
        GameInterfaceDelegates.OnDrumDeselectedElement += OnDrumDeselectedElement;
        GameInterfaceDelegates.OnDrumChangedElement += OnDrumChangedElement;

		Debug.Log("weapons num is " + 1);
    }

    void OnDestroy ()
    {
        GameInterfaceDelegates.OnDrumSelectedElement -= OnDrumSelectedElement;
        GameInterfaceDelegates.OnDrumDeselectedElement -= OnDrumDeselectedElement;
        GameInterfaceDelegates.OnDrumChangedElement -= OnDrumChangedElement;
    }

    public void Show ()
    {
        gameObject.SetActive(true);
        if(MI_Menu.Link.player!=null){
        MI_Menu.Link.player.Skin.UpdateSkin();
        }
        foreach (var camera in PlayerStoreCamera) {
            camera.SetActive(true);
        }
        
        UI.UpdateAllTextSkinParams();
        // Reparenting under parentForPlayer and zeroing the local pose places the model at the
        // staging point seen by the store cameras, turned -90 degrees about Y. It also drops
        // whatever local offset, rotation and scale the model had under its previous parent.
        Player.gameObject.transform.SetParent(parentForPlayer);
        Player.gameObject.transform.localPosition = Vector3.zero;
        Player.gameObject.transform.localScale = Vector3.one;
        Player.gameObject.transform.localEulerAngles = new Vector3(0, -90, 0);
    }

    public void Hide ()
    {
        gameObject.SetActive(false);
        HideStoreMonster();
        if(Player!=null && Player.Weapon!=null){
            // Reapplying the saved selected weapon undoes any weapon model change made while
            // browsing, so the model leaves the store with the weapon that is actually selected.
            Player.Weapon.ChangeWeaponType(Player.WeaponData.GetSelectedWeapon().Type, Player.WeaponData.GetSelectedWeapon().ViewID);

        }
        
    }

    public void ShowSkinPanelTab (int tabID)
    {
        // Clicking the tab that is already open and visible does nothing, so its drum selection
        // and filled content survive.
        if ((int)ActualDrumTab == tabID && UI.PanelDrums[tabID].DrumTabPanel.activeSelf) {
            return;
        }

        HideAllSkinPanelTab();
        // This must run before ActualDrumTab is reassigned, because it refills the drums of the
        // tab that is still current.
        DeselectActualDrumElement();

        UI.PanelDrums[tabID].DrumTabPanel.SetActive(true);
        UI.PanelDrums[tabID].DrumButton.sprite = UI.sprActiveButton;
        // FillDrums gets the new tab before ActualDrumTab changes. The Hats, Bodies and Clothes
        // branches below fill that same tab a second time.
        UI.FillDrums((eDrumTab)tabID);
        ActualDrumTab = (eDrumTab)tabID;

        UI.ResetSkinParamsImpactText();
        UI.SetButtonText("PLAY");
        
        // The description is shown for the drum in slot 0 of the Abilities panel.
        if(tabID == (int)eDrumTab.Abilities){
        UI.AcceptTextAbilityDescription(UI.PanelDrums[tabID].Drum[0]);
        }
        else if(tabID == (int)eDrumTab.AllSkinElements){

            // Each pass sets ActualSubSkinTab before calling FillDrums, so FillDrums runs once for
            // each of ForeLimbs, Body and HindLimbs. The sub-tab is then left on Body rather than
            // on the last value, HindLimbs.
            for (int i = 0; i < EnumUtil.GetCountEnumElements<eSubSkinTab>(); i++) {
            ActualSubSkinTab = (eSubSkinTab)i;
            UI.FillDrums((eDrumTab)tabID);
        }
            ActualSubSkinTab = eSubSkinTab.Body;



        }
        else if(tabID == (int)eDrumTab.Hats){
            UI.FillDrums((eDrumTab)tabID);
        }
        else if(tabID == (int)eDrumTab.Bodies){
            UI.FillDrums((eDrumTab)tabID);
        }
        else if(tabID == (int)eDrumTab.Clothes){
            UI.FillDrums((eDrumTab)tabID);
        }
        
        // This restores the saved weapon exactly as Hide does, so switching tabs drops any weapon
        // change made on the previous tab.
        if(Player!=null && Player.Weapon!=null){
            Player.Weapon.ChangeWeaponType(Player.WeaponData.GetSelectedWeapon().Type, Player.WeaponData.GetSelectedWeapon().ViewID);

        }
    }

    public void HideAllSkinPanelTab ()
    {
        // Every panel is hidden and its button given sprActiveInButton. ShowSkinPanelTab then
        // marks only the chosen tab with sprActiveButton.
        foreach (var panel in UI.PanelDrums) {
            panel.DrumTabPanel.SetActive(false);
            panel.DrumButton.sprite = UI.sprActiveInButton;
        }
    }

    public void BackToMenu ()
    {
        Player.Skin.UpdateSkin();
        Hide();
        MI_Menu.Link.AllMenu[0].Show();

        // ActualDrum is not cleared here. It only becomes null when the drum's deselect event
        // reaches OnDrumDeselectedElement.
        if (ActualDrum != null) {
            ActualDrum.DeselectTryOnElement(ActualDrum.GetActualSelectElement());
        }
    }

    /// <summary>
    /// Every tab branch follows the same ladder. A worn selection, or none, goes back to the menu
    /// in Classic mode; a bought one is equipped; an available one goes to the cost check and then
    /// to confirmation or the shortfall menu; otherwise a not-available dialog is shown. Every
    /// purchase path returns early, so only the equip path reaches DeselectActualDrumElement at the
    /// end.
    /// </summary>
    public void ClickOnBuyOrPlayButton ()
    {
        if (ActualDrumTab == eDrumTab.Abilities)
        {
            if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                // The selected drum index is cast straight to Abilities.eType, so the order of the
                // Abilities drum must match that enum.
                Player.Abilities.SelectAbility((Abilities.eType)ActualDrum.GetActualSelectElement());
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
                    // The cost is read from PoolAbilitiesData at the same drum index. An
                    // AbilityStatus of 1 at that index ends the click without any dialog.
                    var element = PrefabsAbilities.Link.PoolAbilitiesData[(ActualDrum.GetActualSelectElement())];
                    if(Player.Abilities.AbilityStatus[(ActualDrum.GetActualSelectElement())] == 1) 
                    {
                        return;
                    }
                    if (Player.PlayerData.GetPlayerDNA() >= element.CostDNA) {
                        ActualWannaBuyElement = element;
                        // The price shown comes from GetDNACostActualSelectedElement, while the
                        // affordability test above used the pool entry's CostDNA.
                        Dialog.Show("Do you really want to buy this ability for <color=#0180b5cc>" + ActualDrum.GetDNACostActualSelectedElement() + "</color> <sprite name=DNAIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(element.CostDNA, 0);
                    }
                }
                else {
                    Dialog.Show("This ability is not available. Please buy all previous abilities to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }
        else if (ActualDrumTab == eDrumTab.Weapons) {
            Debug.Log("Weapons buy work");

            if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                // The weapon is taken from dataElement at the selected index and cast to
                // Weapons.WeaponType. It is applied to the model and saved as the selection, and
                // then the stat texts are refreshed.
                Weapons.WeaponType weapon = (Weapons.WeaponType)ActualDrum.dataElement[ActualDrum.GetActualSelectElement()];
                Player.Weapon.ChangeWeaponType(weapon.Type, weapon.ViewID);
                Player.WeaponData.SaveSelectedWeapon(weapon);

                UI.UpdateAllTextSkinParams();
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {
                    Weapons.WeaponType weapon = (Weapons.WeaponType)ActualDrum.dataElement[ActualDrum.GetActualSelectElement()];

                    // A weapon whose own status is already Bought stops here without a dialog.
                    if(weapon.GetStatus()==StoreDrum.eElementStatus.Bought) {return;}

                    // DNA and level points must both cover their costs. On any shortfall the menu
                    // opens with the DNA cost and currency 0.
                    if (Player.PlayerData.GetPlayerDNA() >= weapon.GetDNACost() && Player.PlayerData.GetPlayerLVLPoints() >= weapon.GetLVLPointsCost()) {
                        ActualWannaBuyElement = weapon;
                        Dialog.Show("Do you really want to buy this weapon for <color=#0180b5cc>" + ActualDrum.GetDNACostActualSelectedElement() + "</color> <sprite name=DNAIcon>", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(weapon.GetDNACost(), 0);
                    }
                }
                else {
                    Dialog.Show("This gun is not available. Please buy all previous weapons to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }
        else if (ActualDrumTab == eDrumTab.Hats) {
            // Hats use skin slot 0, Bodies 1 and Clothes 2. The slot chooses the try-on entry, the
            // eSkinElement passed to GetElement and the PutOn method (ForeLimbs, Body and
            // HindLimbs respectively).
            int skinElement = 0;
            ActiveMonsterSkinElement TryOnElement = Player.Skin.TryOnSkinElement[skinElement];
            if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                Player.Skin.PutOnForeLimbs(TryOnElement.SkinCategory, TryOnElement.SkinType, TryOnElement.SkinIndex);
                UI.UpdateAllTextSkinParams();
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {

                        MonsterSkinElement data = PrefabsMonsterSkin.Link.GetElement(
                            TryOnElement.SkinCategory,
                            TryOnElement.SkinType,
                            (MonsterSkin.eSkinElement)skinElement,
                            TryOnElement.SkinIndex);

                    // The discount is a fraction taken off CostDNA. For example, 250 with 0.1
                    // gives 250 − 25 = 225. With 0.15 it gives 212.5, which Mathf.RoundToInt turns
                    // into 212 because exact halves round to the even integer.
                    float discount = Player.LootboxData.
                        GetSkinElementDiscountMul(data.PartType, new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier));
                    int resultCost = Mathf.RoundToInt(data.CostDNA - (data.CostDNA * discount));

                    if (Player.PlayerData.GetPlayerDNA() >= resultCost) {
                        // The MonsterSkinElement itself is stored for the dialog, while the
                        // displayed price is the discounted resultCost.
                        ActualWannaBuyElement = data;
                        Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + resultCost + "</color> <sprite name=DNAIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(resultCost, 0);
                    }
                }
                else {
                    Dialog.Show("This item is not available. Please buy all previous forms to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }
        else if (ActualDrumTab == eDrumTab.Bodies) {
            // This is the same flow as Hats, using slot 1 and dressing the model through
            // PutOnBody.
            int skinElement = 1;
            ActiveMonsterSkinElement TryOnElement = Player.Skin.TryOnSkinElement[skinElement];
            if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                Player.Skin.PutOnBody(TryOnElement.SkinCategory, TryOnElement.SkinType, TryOnElement.SkinIndex);
                UI.UpdateAllTextSkinParams();
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {

                    MonsterSkinElement data = PrefabsMonsterSkin.Link.GetElement(
                        TryOnElement.SkinCategory,
                        TryOnElement.SkinType,
                        (MonsterSkin.eSkinElement)skinElement,
                        TryOnElement.SkinIndex);

                    float discount = Player.LootboxData.
                        GetSkinElementDiscountMul(data.PartType, new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier));
                    int resultCost = Mathf.RoundToInt(data.CostDNA - (data.CostDNA * discount));

                    if (Player.PlayerData.GetPlayerDNA() >= resultCost) {
                        ActualWannaBuyElement = data;
                        Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + resultCost + "</color> <sprite name=DNAIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(resultCost, 0);
                    }
                }
                else {
                    Dialog.Show("This item is not available. Please buy all previous forms to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }
        else if (ActualDrumTab == eDrumTab.Clothes) {
            // This is the same flow as Hats, using slot 2 and dressing the model through
            // PutOnHindLimbs.
            int skinElement = 2;
            ActiveMonsterSkinElement TryOnElement = Player.Skin.TryOnSkinElement[skinElement];
            if (ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                Player.Skin.PutOnHindLimbs(TryOnElement.SkinCategory, TryOnElement.SkinType, TryOnElement.SkinIndex);
                UI.UpdateAllTextSkinParams();
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {

                    MonsterSkinElement data = PrefabsMonsterSkin.Link.GetElement(
                        TryOnElement.SkinCategory,
                        TryOnElement.SkinType,
                        (MonsterSkin.eSkinElement)skinElement,
                        TryOnElement.SkinIndex);

                    float discount = Player.LootboxData.
                        GetSkinElementDiscountMul(data.PartType, new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier));
                    int resultCost = Mathf.RoundToInt(data.CostDNA - (data.CostDNA * discount));

                    if (Player.PlayerData.GetPlayerDNA() >= resultCost) {
                        ActualWannaBuyElement = data;
                        Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + resultCost + "</color> <sprite name=DNAIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(resultCost, 0);
                    }
                }
                else {
                    Dialog.Show("This item is not available. Please buy all previous forms to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }
        else {
            // This branch covers AllSkinElements, Satellites and Misc. The slot comes from
            // ActualSubSkinTab on the all-elements tab and from the tab's own value otherwise,
            // which is 2 for Satellites and 3 for Misc.
            int skinElementId = 0;
            if (ActualDrumTab == eDrumTab.AllSkinElements) {
                skinElementId = (int)ActualSubSkinTab;
            }
            else {
                skinElementId = (int)ActualDrumTab;
            }

            ActiveMonsterSkinElement TryOnSkinElement = Player.Skin.TryOnSkinElement[skinElementId];
            // A SkinIndex of -1 on the try-on entry counts as nothing tried on, and it is handled
            // like a worn selection: back to the menu and into Classic mode.
            if (TryOnSkinElement.SkinIndex == -1 || ActualDrum == null || ActualDrum.IsElementWeared(ActualDrum.GetActualSelectElement())) {
                BackToMenu();
                MI_Menu.Link.GameMode.ChooseGameMode(eMode.Classic.ToString());
                return;
            }

            if (ActualDrum.IsElementBought(ActualDrum.GetActualSelectElement())) {
                // PutOnSelectedElement only dresses the model for AllSkinElements and Misc. On
                // Satellites the bought element is not put on here.
                PutOnSelectedElement(TryOnSkinElement);
                UI.UpdateAllTextSkinParams();
            }
            else {
                if (ActualDrum.IsElementAvailable(ActualDrum.GetActualSelectElement())) {

                    MonsterSkinElement data = PrefabsMonsterSkin.Link.GetElement(
                        TryOnSkinElement.SkinCategory,
                        TryOnSkinElement.SkinType,
                        (MonsterSkin.eSkinElement)skinElementId,
                        TryOnSkinElement.SkinIndex);

                    float discount = Player.LootboxData.
                        GetSkinElementDiscountMul(data.PartType, new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier));
                    int resultCost = Mathf.RoundToInt(data.CostDNA - (data.CostDNA * discount));

                    if (Player.PlayerData.GetPlayerDNA() >= resultCost) {
                        ActualWannaBuyElement = data;
                        Dialog.Show("Do you really want to buy this element for <color=#0180b5cc>" + resultCost + "</color> <sprite name=DNAIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyElement);
                    }
                    else {
                        ShowNoEnoughMenu(resultCost, 0);
                    }
                }
                else {
                    Dialog.Show("This item is not available. Please buy all previous forms to unlock it", (int)MI_StoreInfoDialog.eActualDialog.NotAvailable, false, true);
                }
                return;
            }
        }

        // This is reached only after an equip, because every other path has returned. It refills
        // the current tab's drums and drops the try-on selection.
        DeselectActualDrumElement();
    }

    public void DeselectActualDrumElement ()
    {
        // This does nothing when no drum has reported a selection or when that drum has nothing
        // selected.
        if (ActualDrum == null) {
            return;
        }

        if (!ActualDrum.IsSelectedAnyElement()) {
            return;
        }

        UI.FillDrums(ActualDrumTab);
        ActualDrum.DeselectTryOnElement(ActualDrum.GetActualSelectElement());
    }

    private void PutOnSelectedElement (ActiveMonsterSkinElement element)
    {
        // On the all-elements tab, the sub-tab decides which limb slot receives the element. Any
        // tab value other than AllSkinElements and Misc leaves the skin unchanged.
        switch (ActualDrumTab) {
            case eDrumTab.AllSkinElements:
                if (ActualSubSkinTab == eSubSkinTab.ForeLimbs) {
                    Player.Skin.PutOnForeLimbs(element.SkinCategory, element.SkinType, element.SkinIndex);
                }
                else if (ActualSubSkinTab == eSubSkinTab.Body) {
                    Player.Skin.PutOnBody(element.SkinCategory, element.SkinType, element.SkinIndex);
                }
                else if (ActualSubSkinTab == eSubSkinTab.HindLimbs) {
                    Player.Skin.PutOnHindLimbs(element.SkinCategory, element.SkinType, element.SkinIndex);
                }
                break;

            case eDrumTab.Misc:
                Player.Skin.PutOnMisc(element.SkinCategory, element.SkinType, element.SkinIndex);
                break;
        }
    }

    internal void OnDrumSelectedElement (StoreDrum drum)
    {
        // The drum reporting a selection becomes ActualDrum, which ClickOnBuyOrPlayButton reads on
        // the next click.
        ActualDrum = drum;

        // Stat impact texts are skipped on the Abilities and Satellites tabs.
        if (ActualDrumTab != eDrumTab.Abilities && ActualDrumTab != eDrumTab.Satellites) {
            UI.AcceptTextSkinAndWeaponsParamsImpact(drum);
            if (ActualDrumTab != eDrumTab.Abilities) {
                UI.AcceptTextSkinParamsImpact(drum);
            }
        }

        // The label follows the click ladder: PLAY when the element is worn, USE when its status
        // is Bought, and BUY otherwise.
        if (drum.IsElementWeared(drum.GetActualSelectElement())) {
            UI.SetButtonText("PLAY");
        }
        else if (drum.dataElement[drum.GetActualSelectElement()].GetStatus() == StoreDrum.eElementStatus.Bought) {
            UI.SetButtonText("USE");
        }
        else {
            UI.SetButtonText("BUY");
        }
    }

    internal void OnDrumDeselectedElement (StoreDrum drum)
    {
        // Only the drum that is ActualDrum gets cleared, so a deselect from another drum leaves
        // the current selection and label in place. The impact text is reset either way.
        if (drum == ActualDrum) {
            ActualDrum = null;
            UI.SetButtonText("PLAY");
        }

        UI.ResetSkinParamsImpactText();
    }

    internal void OnDrumChangedElement (StoreDrum drum)
    {
        // Only the Abilities tab refreshes the description when a drum's element changes.
        if (ActualDrumTab == eDrumTab.Abilities) {
            UI.AcceptTextAbilityDescription(drum);
        }
    }

    public void ShowSubMenu (eSubMenu menuID)
    {
        // HideAllSubMenu switches the store cameras on and HideStoreMonster switches them off
        // again, so the cameras are off while any sub-menu is open. Calling HideAllSubMenu alone
        // leaves them on.
        HideAllSubMenu();
        SubMenu[(int)menuID].SetActive(true);
        HideStoreMonster();
    }

    public void ShowStoreMonster ()
    {
        foreach (var camera in PlayerStoreCamera) {
            camera.SetActive(true);
        }
    }

    public void HideStoreMonster ()
    {
        foreach (var camera in PlayerStoreCamera) {
            camera.SetActive(false);
        }
    }

    /// <summary>
    /// currencyID = 0 - DNA, 1 - LVLP
    /// </summary>
    public void ShowNoEnoughMenu (int needCost, int currencyid)
    {
        // The currency id is written to StoreAds first, so the reward count read below uses the
        // same currency as the menu being opened.
        StoreAds.rewardForAdsType = currencyid;
        ShowSubMenu(eSubMenu.NoEnoughMoney);

        MI_StoreSub_NoEnoughMoney menu = SubMenu[(int)eSubMenu.NoEnoughMoney].GetComponent<MI_StoreSub_NoEnoughMoney>();
        
        string currencyIconName = "";
        if (currencyid == 0) currencyIconName = "DNAIcon"; else currencyIconName = "LVLIcon";
        // A reward count of -1 is shown as unavailable, with minutes computed as (stored time +
        // AdsRewardLimitTime·60 − now)/60 using integer division. For example, stored 1000, limit
        // 30 and now 1600 give (1000 + 1800 − 1600)/60 = 20.
        if(StoreAds.GetCountRewardForAds(currencyid) == -1){
            menu.SetButtonWatchVideoText("Watch video\n<size=15>(not available <color=#009000>" + ((PlayerPrefs.GetInt("Ads_LimitUnixTimeLVL") + GameConstants.AdsRewardLimitTime*60 - TimeManager.GetUnixTime())/60 )+ "</color> min)</size>");
        }
        else{
            menu.SetButtonWatchVideoText("Watch video\n<size=20>(Get " + StoreAds.GetCountRewardForAds(currencyid) + " <sprite name=" + currencyIconName + ">)</size>");
        }
       

        
        // The purchase button text is fixed for each currency and does not depend on needCost.
        if (currencyid == 0) {
            menu.SetButtonPurchaseText("Purchase\n<size=20>(Get 5000+ <sprite name=" + currencyIconName + ">)</size>");
        }
        else
        {
            menu.SetButtonPurchaseText("Purchase\n<size=20>(Get 5+ <sprite name=" + currencyIconName + ">)</size>");
        }
        // The needed amount is written into the child tagged TextCost, which is found through
        // FindComponentInChildWithTag.
        SubMenu[(int)eSubMenu.NoEnoughMoney].transform.FindComponentInChildWithTag<TMPro.TextMeshProUGUI>("TextCost").text = needCost + " <sprite name=" + currencyIconName + ">";
        
        
    }

    /// <summary>
    /// This int overload lets a UI button event, which can pass an int but not a custom enum, open
    /// a sub-menu by index.
    /// </summary>
    public void ShowSubMenu (int menuID)
    {
        ShowSubMenu((eSubMenu)menuID);
    }

    public void HideAllSubMenu ()
    {
        foreach (var camera in PlayerStoreCamera) {
            camera.SetActive(true);
        }

        foreach (var menu in SubMenu) {
            menu.SetActive(false);
        }
    }

    public void ClickOnBuyImproveParams (int typeID)
    {
        // Level points are compared with a single flat ImproveParamCost, and a shortfall opens the
        // menu in currency 1.
        if (Player.PlayerData.GetPlayerLVLPoints() < Player.ImproveParam.ImproveParamCost) {
            ShowNoEnoughMenu(Player.ImproveParam.ImproveParamCost, 1);
        }
        else {
            ActualWannaBuyImproParams = (ImproveParams.ImproveParamTypes)typeID;

            string TypeName = string.Empty;

            // A type not listed here leaves TypeName empty in the dialog text.
            switch (ActualWannaBuyImproParams) {
                case ImproveParams.ImproveParamTypes.Damage:
                    TypeName = "Damage";
                    break;
                case ImproveParams.ImproveParamTypes.Speed:
                    TypeName = "Speed";
                    break;
                case ImproveParams.ImproveParamTypes.MaxHealth:
                    TypeName = "Health";
                    break;
                case ImproveParams.ImproveParamTypes.WeaponDamage:
                    TypeName = "Weapon Damage";
                    break;
            }

            // The gain shown is GetImproveValue with a last argument of 1 minus the same call with
            // 0, rounded to one decimal. For example, 12.26 − 10 shows as 2.3.
            string val = Math.Round(Player.ImproveParam.GetImproveValue(ActualWannaBuyImproParams, -999, 1) - Player.ImproveParam.GetImproveValue(ActualWannaBuyImproParams, -999, 0), 1) + "";

            Dialog.Show("Do you really want to improve <color=#0180b5cc>" + TypeName + "</color> by <color=#0180b5cc>" + val + "\n</color>for <color=#0180b5cc>" +
                Player.ImproveParam.ImproveParamCost + "</color> <sprite name=LVLIcon>?", (int)MI_StoreInfoDialog.eActualDialog.BuyImproveParams);
        }
    }

    /// <summary>
    /// The order matters: Show activates the store, ShowSubMenu opens InAppPurchase, and then
    /// the tab is selected.
    /// </summary>
    public void OpenInAppPurchaseMenu (int tabID)
    {
        Show();
        // Show switches the store cameras on, and ShowSubMenu switches them off again for the
        // purchase sub-menu.
        ShowSubMenu(eSubMenu.InAppPurchase);
        subPurchaseMenu.ClickOnTab(tabID);
    }


    //-----------------FEATURES-----------------//

    public int[] GetSkinElementImpacts (MonsterSkinElement data)
    {
        // The array holds one entry per MonsterSkin.ImpactParams value. The candidate replaces
        // only its own slot in the fore, body and hind arguments of GetImpactParam, while the
        // other two slots use the indices currently worn. The selected weapon's impact is then
        // added to every entry. Part types other than Body, ForeLimbs and HindLimbs return null,
        // so callers must handle null.
        int[] resultImpacts = new int[EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>()];
        ActiveMonsterSkinElement element = new ActiveMonsterSkinElement(data.Category, data.Type, data.Identifier);

        switch (data.PartType) {
            case MonsterSkin.eSkinElement.Body:

                for (int i = 0; i < resultImpacts.Length; i++) {
                    resultImpacts[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i,
                        Player.Skin.GetForeLimbsIndex(), element, Player.Skin.GetHindLimbsIndex());

                    resultImpacts[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
                        (int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                        MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);


                }
                break;

            case MonsterSkin.eSkinElement.ForeLimbs:

                for (int i = 0; i < resultImpacts.Length; i++) {
                    resultImpacts[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i,
                        element, Player.Skin.GetBodyIndex(), Player.Skin.GetHindLimbsIndex());

                    resultImpacts[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
                    (int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                    MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
                }
                break;

            case MonsterSkin.eSkinElement.HindLimbs:

                for (int i = 0; i < resultImpacts.Length; i++) {
                    resultImpacts[i] = Player.Skin.GetImpactParam((MonsterSkin.ImpactParams)i,
                        Player.Skin.GetForeLimbsIndex(), Player.Skin.GetBodyIndex(), element);

                    resultImpacts[i] += Player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i,
                        (int)MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                        MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
                }
                break;

            default:
                return null;
        }

        return resultImpacts;
    }

    /// <summary>
    /// Returns difference between the improve value with new params and the current improve value.
    /// </summary>
    /// <param name="type">Improve param type</param>
    /// <param name="newParams">Sum of impacts after</param>
    public float GetSkinElementDifferenceParams (ImproveParams.ImproveParamTypes type, int newParams)
    {
        float previousSumParam = Player.ImproveParam.GetImproveValue(type, -999, 0);
        float nextSumParam = Player.ImproveParam.GetImproveValue(type, newParams, 0);

        // For example, a current value of 100 and a value of 112.5 with newParams give 12.5. A
        // drop gives a negative result.
        return nextSumParam - previousSumParam;
    }
}
