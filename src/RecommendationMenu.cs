using UnityEngine;

/// <summary>
/// After each store purchase asks both recommendation pop-ups to count it; they decide by their
/// own counters when to appear. If the game pop-up appears, the Facebook one waits for the next
/// purchase, so one purchase never opens both.
/// </summary>
public class RecommendationMenu : MonoBehaviour
{
    public static RecommendationMenu Link;

    public MI_RecomendationFacebook Facebook;
    public MI_RecomendationGameMenu GameMenu;

    void Awake()
    {
        Link = this;
    }

    public void Show()
    {
        GameMenu.ShowRecommendedMenu();

        if (!GameMenu.gameObject.activeSelf)
            Facebook.ShowRecommendedMenu(1);            //одна покупка - один шаг счётчика
    }
}
