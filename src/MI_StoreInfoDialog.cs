/*
 * Confirms store purchases on top of DialogMenuController. Show turns off the store cameras and
 * opens the dialog with an offer code, which OnClickAcceptOffer reads back from ActualDialog.
 * Accepting buys the element or improvement that StoreMenu has selected, then shares
 * OnClickCancelOffer's closing steps: the dialog is hidden, the selection cleared, the code reset
 * and the cameras turned back on.
 */
using UnityEngine;

public class MI_StoreInfoDialog : DialogMenuController
{
    public MI_MenuStore StoreMenu;

    public enum eActualDialog
    {
        None = 0,
        BuyElement = 1,
        NotAvailable = 2,
        BuyImproveParams = 3,
    }

    public void Show(string dialogText, int actualOffer, bool isActiveOk = true, bool isActiveCancel = true)
    {
        // Deactivate store cameras
        foreach (var camera in StoreMenu.PlayerStoreCamera)
            camera.SetActive(false);

        ShowDialogMenu(dialogText, actualOffer, isActiveOk, isActiveCancel);
    }

    public void OnClickAcceptOffer()
    {
        // None and NotAvailable have no case, so accepting them only closes the dialog.
        switch ((eActualDialog)ActualDialog)
        {
            case eActualDialog.BuyElement:
                if (StoreMenu.ActualWannaBuyElement != null)
                {
                    // The element type picks the purchase; an element of any other type buys
                    // nothing but still counts toward ads and analytics.
                    if (StoreMenu.ActualWannaBuyElement is MonsterSkinElement)
                    {
                        StoreMenu.Player.Skin.BuySkinElement((MonsterSkinElement)StoreMenu.ActualWannaBuyElement);
                        StoreMenu.UI.UpdateAllTextSkinParams();
                    }
                    else if (StoreMenu.ActualWannaBuyElement is AbilitiesElement)
                    {
                        StoreMenu.Player.Abilities.BuyAbility(((AbilitiesElement)StoreMenu.ActualWannaBuyElement).Type);
                    }
                    else if (StoreMenu.ActualWannaBuyElement is Weapons.WeaponType)
                    {
                        StoreMenu.Player.WeaponData.Buy(((Weapons.WeaponType)StoreMenu.ActualWannaBuyElement).
                            Type, ((Weapons.WeaponType)StoreMenu.ActualWannaBuyElement).ViewID);
                        StoreMenu.UI.UpdateAllTextSkinParams();
                    }
                    StoreMenu.StoreAds.ShowAdsEveryBought();

                    if (Analytics.Link != null)
                    {
                        Analytics.Link.MadeSkinElementPurchases();
                    }
                }
                break;

            case eActualDialog.BuyImproveParams:
                // When the player can't pay, the early return leaves the dialog open and the store
                // cameras off.
                if (StoreMenu.Player.PlayerData.GetPlayerLVLPoints() >= StoreMenu.Player.ImproveParam.ImproveParamCost)
                {
                    // The cost is taken by adding its negative.
                    StoreMenu.Player.PlayerData.AddLVLPoints(-StoreMenu.Player.ImproveParam.ImproveParamCost);
                    StoreMenu.Player.ImproveParam.AddImproveParam(StoreMenu.ActualWannaBuyImproParams, 1);
                    StoreMenu.StoreAds.ShowAdsEveryBought();
                    DelegatesManager.OnPlayerImproveMonsterParams(StoreMenu.ActualWannaBuyImproParams);
                }
                else
                {
                    return;
                }
                break;
        }
        OnClickCancelOffer();

        // Refresh recommendations
        if (RecommendationMenu.Link != null)
            RecommendationMenu.Link.Show();
    }

    public void OnClickCancelOffer()
    {
        HideDialogMenu();

        // The selection is cleared before ActualDialog is reset below, because this check reads
        // the current code.
        if (ActualDialog == (int)eActualDialog.BuyElement ||
            ActualDialog == (int)eActualDialog.NotAvailable)
            if (StoreMenu.ActualWannaBuyElement != null)
                StoreMenu.DeselectActualDrumElement();

        ActualDialog = (int)eActualDialog.None;

        // Activate store cameras
        foreach (var camera in StoreMenu.PlayerStoreCamera)
            camera.SetActive(true);
    }
}
