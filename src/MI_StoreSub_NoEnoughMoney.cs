using UnityEngine;

// Подменю магазина "не хватает валюты": кнопка просмотра рекламы (MI_StoreAds) и кнопка покупки
public class MI_StoreSub_NoEnoughMoney : MonoBehaviour
{
    public TMPro.TextMeshProUGUI txtButtonWatchVideo;
    public TMPro.TextMeshProUGUI txtButtonPurchase;

    public void SetButtonWatchVideoText(string text)
    {
        txtButtonWatchVideo.text = text;
    }

    public void SetButtonPurchaseText(string text)
    {
        txtButtonPurchase.text = text;
    }

    // Кнопка покупки: открывает меню покупок на вкладке ДНК / LVL очков
    public void ClickOnPurchase()
    {
        MI_Menu.Link.Store.ShowSubMenu(MI_MenuStore.eSubMenu.InAppPurchase);
        MI_Menu.Link.Store.subPurchaseMenu.Show((int)MI_MenuStore.eInAppPurchaseMenu.DNAOrLvlPoints);
    }
}
