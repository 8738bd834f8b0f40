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

    public void ClickOnGetReward()
    {
        Analytics.Link.ClickOfferWall(0);
        Hide();
    }

    public void ClickOnBuy()
    {
        Analytics.Link.ClickOfferWall(1);
        Hide();
    }
}
