using System.Collections.Generic;
using UnityEngine;
using static Achievement;

//Общий класс для достижений
//Обрабатывает
//- Создание общего пула достижений, которые были созданны в инспекторе
//- События, когда пользователь трогает достижения,
//после чего отсылается сообщение об открытии окна достижений и о
//получении достижения в окне инфы, если он мог получить достижение
public class AchievementsManager : MonoBehaviour {

    #region Создание обобщенного пула достижений
    //список всех возможных достижений
    [ArrayElementTitle("Name")]
    public List<Achievement> Achievements;

    /// <summary>
    /// Found again in Start and after every scene load.
    /// </summary>
    public Player Player;
    //Заполняет общий пул

    //синглтон для достижения по типу достижения получения его описания, название, иконки, ...
    public static AchievementsManager Link { get; private set; }

    void Awake()
    {
        // The first instance wins. Later copies are destroyed in their Awake and return before
        // taking Link.
        if (Link)
        {
            // в сцене уже есть экземпляр
             DestroyImmediate(gameObject);
            return;
        }
        else
            Link = this;

        //передача между уровнями
        DontDestroyOnLoad(gameObject);
    }

    void Start ()
    {                
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    /// <summary>
    /// Получить описание достижения
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public string GetDescription(eType Achiev, int level )
    {
        string description = Achievements[(int)Achiev].Description;

        int i = description.IndexOf("%value%");

        // The placeholder becomes the threshold of the given level, e.g. LevelValue[1] = 21 fills
        // in 21. level must be a valid index only when the placeholder is present.
        if (i != -1)
        {
            int value = Link.Achievements[(int)Achiev].LevelValue[level];

            description = description.Replace("%value%", value.ToString()); 
        }
        
        return description;
    }

    /// <summary>
    /// Получить название достижения
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public string GetName(eType achiev)
    {
        string title = Achievements[(int)achiev].Name.ToString();

        // For example, Treasure_hunter becomes "Treasure hunter".
        title = title.Replace("_", " ");

        return title;
    }

    /// <summary>
    /// Получить иконку достижения
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public Sprite GetIcon(eType achiev)
    {
        return Achievements[(int)achiev].Icon;
    }

    /// <summary>
    /// Получить для данного Achiev максимальное достижение
    /// </summary>
    /// <param name="achiev"></param>
    /// <returns></returns>
    public int GetMaximumValue(eType achiev)
    {
        return Achievements[(int)achiev].MaximumValue;
    }

    /// <summary>
    /// Получить бонус от заданного достижения
    /// </summary>
    /// <param name="AchievType"></param>
    public void GrabAchievementBonus(eType AchievType)
    {
       AchievementStatus achiev = Player.AchievementData.GetAchievementStatus(AchievType);

        int nlevel = Player.AchievementData.GetAchievementLevel(AchievType);
        // Pays one lootbox for each level up to the highest received that is still only Received.
        // Levels already marked as grabbed are skipped, so a repeat call gives nothing.
        for (int i = 0; i <= nlevel; i ++)
        {
            if (achiev.GetReceivedStatus(i) == AchievementStatus.ReceivedStatus.Received)
            {
                achiev.SetReceivedStatus(AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus, i);

                // One-step achievements use the lootbox for 5 instead of the level index.
                if (GetMaximumValue(AchievType) == 1)
                {
                    Player.LootboxData.Give(LootboxManager.Link.GetLootboxLevelForAchievement(5));
                }
                else
                    Player.LootboxData.Give(LootboxManager.Link.GetLootboxLevelForAchievement(i));

                // Saved and announced separately for each claimed level.
                Player.AchievementData.SaveAchievement(achiev);

                DelegatesManager.OnAchievementDataChanged(AchievType);
            }
        }
    }
    #endregion
    private void OnLevelWasLoaded(int level)
    {
        Player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }
}
