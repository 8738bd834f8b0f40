using UnityEngine;

/// <summary>
/// Base of the info dialogs: one panel with a rich text and OK / Cancel buttons. ActualDialog keeps
/// which offer is open (each subclass casts it to its own eActualDialog).
/// </summary>
public class DialogMenuController : MonoBehaviour
{
    public GameObject objDialogPanel;               //панель диалога
    public TMPro.TextMeshProUGUI txtDialog;         //текст диалога
    public GameObject objButtonOk;
    public GameObject objButtonCancel;

    [System.NonSerialized]
    public int ActualDialog;

    public void ShowDialogMenu(string dialogText, int actualOffer, bool isActiveOk, bool isActiveCancel)
    {
        ActualDialog = actualOffer;
        txtDialog.text = dialogText;
        objButtonOk.SetActive(isActiveOk);
        objButtonCancel.SetActive(isActiveCancel);
        objDialogPanel.SetActive(true);
    }

    public void HideDialogMenu()
    {
        objDialogPanel.SetActive(false);
    }
}
