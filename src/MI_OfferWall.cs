using UnityEngine;

// Окно предложений (offer wall): показывается главным меню, кнопки "забрать награду" и "купить"
public class MI_OfferWall : MonoBehaviour, IMenu
{
    public void Show()
    {
        gameObject.SetActive(true);
        Analytics.Link.ShowOfferWall();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    // Награда за рекламу: видео и DNA, как в магазине
    public void ClickOnGetReward()
    {
        Analytics.Link.ClickOfferWall(0);
        MI_Menu.Link.Store.StoreAds.rewardForAdsType = 0;
        MI_Menu.Link.Store.StoreAds.ClickOnWatchVideo();
        Hide();
    }

    // Покупка: магазин на вкладке со стартовым набором
    public void ClickOnBuy()
    {
        Analytics.Link.ClickOfferWall(1);
        Hide();
        MI_Menu.Link.Main.Hide();
        MI_Menu.Link.Store.OpenInAppPurchaseMenu((int)MI_MenuStore.eInAppPurchaseMenu.DNAOrLvlPoints);
    }
}
