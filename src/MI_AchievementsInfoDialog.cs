/*
 * Shows an achievements info dialog through the DialogMenuController base. Accepting hides the
 * achievements menu and opens the store on its lootbox purchase page, then closes the dialog the
 * same way cancelling does.
 */
using UnityEngine;
using UnityEngine.UI;

public class MI_AchievementsInfoDialog : DialogMenuController
{
    public enum eActualDialog
    {
        None = 0,
    }

    public void Show(string dialogText, int actualOffer, bool isActiveOk = true, bool isActiveCancel = true)
    {
        ShowDialogMenu(dialogText, actualOffer, isActiveOk, isActiveCancel);
    }

    public void OnClickAcceptOffer()
    {
        MI_Menu.Link.Achievements.Hide();
        MI_Menu.Link.Store.OpenInAppPurchaseMenu((int)MI_MenuStore.eInAppPurchaseMenu.Lootboxes);
        OnClickCancelOffer();
    }

    public void OnClickCancelOffer()
    {
        HideDialogMenu();
        // Resetting ActualDialog to None keeps a later accept from reacting to an offer that was
        // already handled.
        ActualDialog = (int)eActualDialog.None;
    }
}
