/*
 * Asks the player to confirm opening every loot box at once. ShowDialog sets ActualDialog to
 * OpenAllLootboxes and shows the prompt. Accepting refreshes the lootbox mesh and starts
 * auto-opening. Cancelling only refreshes the mesh, and both close the dialog and reset
 * ActualDialog to None.
 */
using UnityEngine;
using UnityEngine.UI;

public class MI_LooboxInfoDialog : DialogMenuController
{
    public enum eActualDialog
    {
        None = 0,
        OpenAllLootboxes = 1,
    }

    public void Show(string dialogText, int actualOffer, bool isActiveOk = true, bool isActiveCancel = true)
    {
        ShowDialogMenu(dialogText, actualOffer, isActiveOk, isActiveCancel);
    }

    public void OnClickAcceptOffer()
    {
        switch ((eActualDialog)ActualDialog)
        {
            case eActualDialog.OpenAllLootboxes:
                MI_Menu.Link.OpenLootbox.UpdateLootboxMesh();
                MI_Menu.Link.OpenLootbox.AutoOpenAllLootboxes();
                break;
        }

        HideDialogMenu();
        ActualDialog = (int)eActualDialog.None;
    }

    public void OnClickCancelOffer()
    {
        HideDialogMenu();
        ActualDialog = (int)eActualDialog.None;

        MI_Menu.Link.OpenLootbox.UpdateLootboxMesh();
    }

    public void ShowDialog()
    {
        // Set before Show so the switch in OnClickAcceptOffer matches OpenAllLootboxes.
        ActualDialog = (int)eActualDialog.OpenAllLootboxes;
        Show("Do you really want to open all your loot boxes?", (int)eActualDialog.OpenAllLootboxes);
    }
}
