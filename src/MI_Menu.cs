using UnityEngine;

/// <summary>
/// Root of the menu scene: links to every menu screen and, from Start, to the player. Start shows
/// the main menu and hides the other screens.
/// </summary>
public class MI_Menu : MonoBehaviour
{
    public static MI_Menu Link;

    public MI_MenuMain Main;
    public MI_MenuGameMode GameMode;
    public MI_MenuStore Store;
    public MI_MenuOpenLootbox OpenLootbox;
    public MI_MenuOpenChest OpenChest;
    public MI_MenuAchievements Achievements;
    public MI_OfferWall OfferWall;

    [System.NonSerialized]
    public Player player;

    // все экраны меню, 0 - главное меню
    [System.NonSerialized]
    public IMenu[] AllMenu;

    void Awake()
    {
        Link = this;
        AllMenu = new IMenu[] { Main, GameMode, Store, OpenLootbox, OpenChest, Achievements, OfferWall };
    }

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();

        for (int i = 1; i < AllMenu.Length; i++)
        {
            AllMenu[i].Hide();
        }
        AllMenu[0].Show();
    }
}
