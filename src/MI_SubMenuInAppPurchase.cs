/*
 * Shows and runs the in-app purchase sub-menu: tab switching, preview of stat changes for skin
 * sets, and granting the contents of skin sets and starter packs. A static Link points to the last
 * instance that woke up. Buying a set first checks whether the player already owns parts of it and
 * asks for confirmation if so; otherwise it starts the store purchase. The give methods hand out
 * skin elements, fire the bought-skin event for each one, and then refresh the store drums.
 */
using System;
using UnityEngine;

public class MI_SubMenuInAppPurchase : MonoBehaviour
{
    public static MI_SubMenuInAppPurchase Link { get; private set; }

    public IAP.InAppManager IAPManager;

    public MI_IAPDialog Dialog;

    public GameObject[] objTabs;

    [System.Serializable]
    public class IAPSets
    {
        /// <summary>
        /// Identifies the set by category, type and index; the grant and preview code builds
        /// elements from these three values.
        /// </summary>
        public ActiveMonsterSkinElement Identifier;
        /// <summary>
        /// UpdateSkinImpacts fills the first three of these texts.
        /// </summary>
        public UnityEngine.UI.Text[] ImpactParams;
    }

    public IAPSets[] IAPSetsSettings;

    [System.Serializable]
    public class IAPStarterPack
    {
        public ActiveMonsterSkinElement Skin;
        public int DNA;
        public int LVLPoints;
        public int RareLootboxes;
    }

    public IAPStarterPack[] IAPStarterPackSettings;

    private void Awake()
    {
        Link = this;
    }

    public void Show(int tabID)
    {
        ClickOnTab(tabID);

        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);

        if (MI_Menu.Link.Store.gameObject.activeSelf == true)
            MI_Menu.Link.Store.HideAllSubMenu();
    }

    /// <summary>
    /// Out-of-range ids are ignored. Tab 2 also recomputes the stat previews for sets 0, 1 and 2,
    /// so at least three sets must be configured.
    /// </summary>
    public void ClickOnTab(int tabID)
    {
        if (tabID < 0 || tabID >= objTabs.Length)
            return;

        for (int i = 0; i < objTabs.Length; i++) //disables all
        {
            objTabs[i].SetActive(false);
        }
        objTabs[tabID].SetActive(true); //enable pointed

        if(tabID == 2)
        {
            UpdateSkinImpacts(0);
            UpdateSkinImpacts(1);
            UpdateSkinImpacts(2);
        }

    }

    #region SKIN
    /// <summary>
    /// Adds up, for each stat parameter, the difference that each part of the set makes. Parts with
    /// no impact data are skipped, so their stats stay at 0.
    /// </summary>
    public void UpdateSkinImpacts(int setID)
    {
        MonsterSkinElement elem = new MonsterSkinElement();

        float[] dif = new float[Helper.EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>()];//difference

        for(int i=0; i< Helper.EnumUtil.GetCountEnumElements<MonsterSkin.ImpactParams>(); i++) //проходятся все скытки секта 
        {
            // The loop count comes from ImpactParams, but its index is cast to eSkinElement for
            // the part type.
            elem.PartType = (MonsterSkin.eSkinElement)i;
            elem.Category = IAPSetsSettings[setID].Identifier.SkinCategory;
            elem.Type = IAPSetsSettings[setID].Identifier.SkinType;
            elem.Identifier = IAPSetsSettings[setID].Identifier.SkinIndex;

            int[] impact = MI_Menu.Link.Store.GetSkinElementImpacts(elem);

            for(int k=0; k<dif.Length; k++) //проходятся все параметры имбы
            {
                if (impact == null)
                    continue;
                else if (impact.Length < 1)
                    continue;

                float newdif = MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)k,impact[k]);
                dif[k] +=newdif;
            }
        }


        for(int i=0;i<3;i++) //написываем результат
        {
            MI_Menu.Link.Store.UI.FormatSkinParamsImpactText(ref IAPSetsSettings[setID].ImpactParams[i], dif[i]);
        }
    }

    public void GiveIAPSet(int setID)
    {
        Player player = MI_Menu.Link.player;

        // Grants the set's type for every category from 0 up to the set's category and every index
        // from 0 up to its index. Each of those gets every part but the last in eSkinElement; with
        // category 1 and index 2, that is 2×3 category-index pairs.
        for (int cat = 0; cat <= (int)IAPSetsSettings[setID].Identifier.SkinCategory; cat++)
            for (int index = 0; index <= IAPSetsSettings[setID].Identifier.SkinIndex; index++)
                for (int type = 0; type < Helper.EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>() - 1; type++)
                {
                    MonsterSkinElement elem = PrefabsMonsterSkin.Link.GetElement((MonsterSkin.eSkinCategory)cat, IAPSetsSettings[setID].Identifier.SkinType, (MonsterSkin.eSkinElement)type, index);
                    player.Skin.GiveSkinElement(elem);

                    DelegatesManager.OnPlayerBoughtSkinElement(elem);
                }
        
                

        MI_Menu.Link.Store.UI.FillDrums(MI_Menu.Link.Store.ActualDrumTab);
    }

    public void GiveIAPStarterPack(int packid)
    {
        Player player = MI_Menu.Link.player;

        // Starter packs always use the Organic category and give indices 0 through the pack's
        // SkinIndex.
        for (int index = 0; index <= IAPStarterPackSettings[packid].Skin.SkinIndex; index++)
            for (int type = 0; type < Helper.EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>() - 1; type++)
            {
                MonsterSkinElement elem = PrefabsMonsterSkin.Link.GetElement(MonsterSkin.eSkinCategory.Organic, IAPStarterPackSettings[packid].Skin.SkinType, (MonsterSkin.eSkinElement)type, index);
                player.Skin.GiveSkinElement(elem);
                DelegatesManager.OnPlayerBoughtSkinElement(elem);
            }



        player.PlayerData.AddPlayerDNA(IAPStarterPackSettings[packid].DNA);
        player.PlayerData.AddLVLPoints(IAPStarterPackSettings[packid].LVLPoints);
        // Rare lootboxes are given as LootboxManager type Type3.
        player.LootboxData.Give(LootboxManager.eType.Type3, IAPStarterPackSettings[packid].RareLootboxes);


        MI_Menu.Link.Store.UI.FillDrums(MI_Menu.Link.Store.ActualDrumTab);
    }

    public void BuySkinSet(int setID)
    {
        // Finds the player by tag instead of MI_Menu.Link.player.
        Player player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        bool flg = false;

        // Sets flg if the player owns any part of the set, checked across every value of
        // eSkinElement.
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>(); i++)
        {
            if (player.Skin.IsElementBought((MonsterSkin.eSkinElement)i, IAPSetsSettings[setID].Identifier.SkinCategory, IAPSetsSettings[setID].Identifier.SkinType, IAPSetsSettings[setID].Identifier.SkinIndex) == true)
            {
                flg = true;
            }
        }

        if(flg == true)
        {
            // Stores the set id on the dialog so that a confirmation can continue this purchase.
            Dialog.PurchaseID = setID;
            Dialog.Show("You already have one or more parts of this set. Do you want to purchase it anyway?",1,true,true);
        }
        else
        {
            // Each set maps to the first column of the pSkinSet product table.
            IAPManager.BuyProductID(IAP.InAppManager.pSkinSet[setID, 0]);
            gameObject.SetActive(false);

            if (MI_Menu.Link.Store != null)
                MI_Menu.Link.Store.HideAllSubMenu();
        }
    }


    #endregion
}
