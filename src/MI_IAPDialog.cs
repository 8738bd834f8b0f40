/*
 * Confirms an in-app purchase. Show turns off every store player camera before opening the dialog.
 * Accepting while ActualDialog is SkinSets buys the product picked by PurchaseID and hides the
 * purchase submenus. Both paths then close the dialog and show the recommendation menu.
 */
using UnityEngine;

public class MI_IAPDialog : DialogMenuController
{
    /// <summary>
    /// First index into IAP.InAppManager.pSkinSet; the entry at [PurchaseID, 0] is the product ID
    /// passed to BuyProductID.
    /// </summary>
    public int PurchaseID = 0;

    public enum eActualDialog
    {
        None = 0,
        SkinSets,
    }

    public void Show(string dialogText, int actualOffer, bool isActiveOk = true, bool isActiveCancel = true)
    {
        foreach (GameObject camera in MI_Menu.Link.Store.PlayerStoreCamera)
        {
            camera.SetActive(false);
        }

        ShowDialogMenu(dialogText, actualOffer, isActiveOk, isActiveCancel);
    }

    public void OnClickAcceptOffer()
    {
        switch ((eActualDialog)ActualDialog)
        {
            case eActualDialog.SkinSets:

                if (MI_Menu.Link.Store != null)
                {
                    MI_Menu.Link.Store.subInAppPurchases.IAPManager.BuyProductID(IAP.InAppManager.pSkinSet[PurchaseID, 0]);
                    MI_Menu.Link.Store.subInAppPurchases.gameObject.SetActive(false);
                    MI_Menu.Link.Store.HideAllSubMenu();
                }

                break;
        }

        // Runs for every ActualDialog value, so None still closes the dialog before the
        // recommendation menu opens.
        OnClickCancelOffer();

        RecommendationMenu.Link.Show();
    }

    public void OnClickCancelOffer()
    {
        HideDialogMenu();
        ActualDialog = (int)eActualDialog.None;
    }
}
