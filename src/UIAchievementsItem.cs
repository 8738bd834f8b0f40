using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

// Элемент списка достижений (шаблон MI_MenuAchievements.PrefabAchievementItem)
public class UIAchievementsItem : MonoBehaviour
{
    public Text txtName;
    public Text txtDescription;
    public Text txtPickUp;                      //надпись "можно забрать награду"
    public Image imgIcon;
    public Image imgBackIcon;
    public Image imgBackAchiev;
    public Image imgAward;
    public List<Image> imgProgressItems = new List<Image>();   //части кольца прогресса, по одной на уровень

    public Achievement.eType AchievType;

    // Кнопка элемента: забрать награды за полученные уровни
    public void ClickOnGrabBonus()
    {
        // Until AchievType is set, it holds the enum's zero value, and the bonus is grabbed for
        // that type.
        AchievementsManager.Link.GrabAchievementBonus(AchievType);
    }
}
