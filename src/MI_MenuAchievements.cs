using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Achievements screen: builds one list item per achievement in Start, then keeps icons, progress
/// rings, backgrounds and order in step with player data through DelegatesManager events while
/// enabled.
/// </summary>
public class MI_MenuAchievements : MonoBehaviour, IMenu
{
    public Camera LootboxCamera;                        		 //камера сцены достижений
    public MI_AchievementsInfoDialog InfoDialog;                  //диалоговое окошко достижений
    public GameObject PrefabAchievementItem;             	     //шаблон объекта
    public Transform trsAchievementsListContent;                   //объект, который является родителем для каждого объекта из списка
    public Sprite[] sprProgressBar;                      //спрайты для колец в кружке в объектах
    public Sprite sprBackAchievementNormal;              //спрайт для фона объектов
    public Sprite sprBackAchievementFinal;               //спрайт для фона объекта когда он выполнен последний раз
    public Sprite[] sprIconBack;                         //спрайт для иконки на заднем фоне

    [Header("Lootboxes")]
    public Text[] txtLootboxCount;                       //tектовый обьект с количеством лутбоксов

    private Player _player;                              //ссылка на экземпляр класса игрока
    /// <summary>
    /// Indexed by (int)Achievement.eType, because item i is created for the achievement at index i;
    /// every Update method relies on that mapping.
    /// </summary>
    private List<UIAchievementsItem> AchievementItems = new List<UIAchievementsItem>();    //список всех объектов в списке достижений

    void Start()
    {
        // Throws if no object tagged "Player" exists or it has no Player component, since the
        // result is used without a check.
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();        //находим игрока
        CreateUIAchievementsList();
        UpdateAllLootboxCountText();                    //обновляем количество лутбоксов на кнопках
    }

    private void CreateUIAchievementsList()
    {
        // Items are created in index order, so AchievementItems[i] matches Achievements[i] and its
        // eType cast.
        for (int i = 0; i < AchievementsManager.Link.Achievements.Count; i++)                //обходим все достижения
        {
            // Instantiated under the list content so the layout of that parent decides the final
            // on-screen position.
            GameObject itemObject = Instantiate(PrefabAchievementItem, Vector3.zero, new Quaternion(0, 0, 0, 0), trsAchievementsListContent);      //создаем объект и делаем его дочерним для списка
            itemObject.transform.localPosition = Vector3.zero;                                 //выводим его по центру

            UIAchievementsItem item = itemObject.GetComponent<UIAchievementsItem>();    //получаем ссылку на компонент объекта

            item.txtName.text = AchievementsManager.Link.GetName((Achievement.eType)i);              //устанавливаем все данные о достижении на объект
            item.imgIcon.sprite = AchievementsManager.Link.GetIcon((Achievement.eType)i);
            item.AchievType = (Achievement.eType)i;

            AchievementItems.Add(item);      //добавляем в список

            // These calls read AchievementItems[(int)type], so they must come after the Add above
            // or they index past the end of the list.
            UpdateAchievementDescription(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementProgress(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementBackground(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementIconBackground(AchievementsManager.Link.Achievements[i].Name);
            UpdateAchievementAwardIcon(AchievementsManager.Link.Achievements[i].Name);
        }
        // Sorting runs once after all items exist, because it moves sibling indices of items that
        // may not have been created yet.
        SortingAchievements();      //сортируем список достижений
    }

    //обновление количества лутбоксов на кнопках
    private void UpdateAllLootboxCountText()
    {
        // The lootbox type is taken from the text slot index, so txtLootboxCount must be ordered
        // like LootboxManager.eType.
        for (int i = 0; i < txtLootboxCount.Length; i++)
        {
            UpdateLootboxCountText((LootboxManager.eType)i);
        }
    }

    private void UpdateLootboxCountText(LootboxManager.eType type)
    {
        if (txtLootboxCount[(int)type] == null) return;       //если нет объекта в который записывать - выходим

        if (_player == null || _player.LootboxData == null) return;   //если нет ссылки на игрока или лутбоксов - выходим

        txtLootboxCount[(int)type].text = _player.LootboxData.GetCountLootBox(type).ToString();     //записываем кол-во лутбоксов
    }

    //обновление фона иконки
    public void UpdateAchievementIconBackground(Achievement.eType Achiev)
    {
        UIAchievementsItem RefAchievement = AchievementItems[(int)Achiev];                    //берем ссылку на объект из списка и игрока
        AchievementStatus Status = _player.AchievementData.GetAchievementStatus(Achiev);

        // Levels within the sprite array pick their own sprite; level 5 reuses sprite 4; any other
        // level past the array leaves the sprite unchanged.
        if (Status.GetActualLevel() < sprIconBack.Length)          //обновляем фон иконки
        {
            RefAchievement.imgBackIcon.sprite = sprIconBack[Status.GetActualLevel()];
        }
        else if (Status.GetActualLevel() == 5)
        {
            RefAchievement.imgBackIcon.sprite = sprIconBack[4];
        }
    }

    //обновление фона объекта в списке
    public void UpdateAchievementBackground(Achievement.eType Achiev)
    {
        UIAchievementsItem RefAchievement = AchievementItems[(int)Achiev];                  //берем ссылку на объект из списка и игрока
        AchievementStatus Status = _player.AchievementData.GetAchievementStatus(Achiev);

        // The final-level status is checked at GetMaxLevel() - 1, the zero-based index of the last
        // level.
        if (Status.GetReceivedStatus(AchievementsManager.Link.Achievements[(int)Achiev].GetMaxLevel() - 1) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus) //если выполнено последний раз, то делаем задний фон в другом цвете
        {
            RefAchievement.imgBackAchiev.sprite = sprBackAchievementFinal;
        }
        else
        {
            RefAchievement.imgBackAchiev.sprite = sprBackAchievementNormal;
        }
    }

    //обновление описаний достижений
    public void UpdateAchievementDescription(Achievement.eType Achiev)
    {
        AchievementStatus PlayerStatus = _player.AchievementData.GetAchievementStatus(Achiev);                                    //берем данные об игроке

        string txtGetDescriptionAchievement = AchievementsManager.Link.GetDescription(Achiev, _player.AchievementData.GetNextAchievementLevel(Achiev));   //берем описание следующего уровня
        // LevelValue.Count - 1 is the last level index; once it is received, the next-level
        // description is replaced.
        if (PlayerStatus.IsAlreadyReceived(Achiev, AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count - 1))   //если уже прошли все этапы достижения
        {
            txtGetDescriptionAchievement = "You have reached all the goals here!";                                        //выводим "достигнуто"
        }
        AchievementItems[(int)Achiev].txtDescription.text = txtGetDescriptionAchievement;                        //и выводим описание следующего этапа на объект в списке
    }

    //обновление маятника достижений
    public void UpdateAchievementProgress(Achievement.eType Achiev)
    {
        List<Image> Parts = AchievementItems[(int)Achiev].imgProgressItems;

        // Assumes imgProgressItems has at least as many images as the achievement has levels,
        // otherwise Parts[i] throws.
        for (int i = 0; i < AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count; i++)
        {
            Parts[i].gameObject.SetActive(true);        //устанавливаем количество чистых частей

            if (_player.AchievementData.GetAchievementStatus(Achiev).IsAlreadyReceived(Achiev, i))               //если получил достижение за этот этап, то выводим выполненную часть
            {
                Parts[i].sprite = sprProgressBar[1];
            }
            else                                                                                                 //иначе невыполненную
            {
                Parts[i].sprite = sprProgressBar[0];
            }
        }
    }

    public void UpdateAchievementAwardIcon(Achievement.eType Achiev)
    {
        AchievementStatus Status = _player.AchievementData.GetAchievementStatus(Achiev);      //получаем ссылку на текущее достижение игрока
        int actualLevel = Status.GetActualLevel();                                                //актуальный уровень

        // Level 5 with its bonus taken shows an empty award; level 0 shows the first lootbox
        // faded; a received but untaken level shows its lootbox fully opaque with the pick-up
        // label; anything else previews the next lootbox faded.
        if (actualLevel == 5 && Status.GetReceivedStatus(actualLevel - 1) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus)      //уже взяли бонус последнего достижения
        {
            AchievementItems[(int)Achiev].imgAward.sprite = LootboxManager.Link.sprEmpty;     //показываем пустоту - лутбоксов больше не будет
            AchievementItems[(int)Achiev].txtPickUp.gameObject.SetActive(false);
        }
        else if (actualLevel == 0)                                                                    //таких достижений у игрока еще нет
        {
            AchievementItems[(int)Achiev].imgAward.sprite = LootboxManager.Link.sprLootbox[0];        //показываем первый лутбокс с пониженной прозрачностью
            AchievementItems[(int)Achiev].imgAward.color = new Color(1, 1, 1, 0.5f);
            AchievementItems[(int)Achiev].txtPickUp.gameObject.SetActive(false);
        }
        else if (Status.GetReceivedStatus(actualLevel - 1) == AchievementStatus.ReceivedStatus.Received)  //такое достижение есть и оно не взято
        {
            // actualLevel - 1 is the index of the level just reached, whose reward is still
            // waiting.
            AchievementItems[(int)Achiev].imgAward.sprite = LootboxManager.Link.sprLootbox[(int)LootboxManager.Link.GetLootboxLevelForAchievement(actualLevel - 1)];   //показываем то что выполнено
            AchievementItems[(int)Achiev].imgAward.color = new Color(1, 1, 1, 1f);
            AchievementItems[(int)Achiev].txtPickUp.gameObject.SetActive(true);
        }
        else
        {
            // With the last reward taken, the preview is the lootbox for the next level at index
            // actualLevel.
            AchievementItems[(int)Achiev].imgAward.sprite = LootboxManager.Link.sprLootbox[(int)LootboxManager.Link.GetLootboxLevelForAchievement(actualLevel)];
            AchievementItems[(int)Achiev].imgAward.color = new Color(1, 1, 1, 0.5f);
            AchievementItems[(int)Achiev].txtPickUp.gameObject.SetActive(false);
        }
    }

    //метод сортировки достижений
    public void SortingAchievements()
    {
        int getPositionForSortingAchiev = 0;

        // Iteration order decides the result, because each SetOrderPosition call moves one sibling
        // and shifts the others.
        foreach (AchievementStatus Achiev in _player.AchievementData.Achievement)
        {
            AchievementStatus Status = _player.AchievementData.GetAchievementStatus(Achiev.Name);      //получаем ссылку на текущее достижение игрока

            for (int i = 0; i < AchievementsManager.Link.Achievements[(int)Status.Name].LevelValue.Count; i++)         //обходим все возможные уровни достижений
            {
                if (Status.GetReceivedStatus(i) == AchievementStatus.ReceivedStatus.Received)                  //если есть хоть 1 возможный бонус, который не взят
                {
                    SetOrderPosition(Status.Name, -1);                          //то ставим в самое начало списка
                    break;
                }
                else if (Status.GetReceivedStatus(i) == AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus && i + 1 == AchievementsManager.Link.Achievements[(int)Status.Name].GetMaxLevel()) //если последнее достижение уже выполнено
                {
                    SetOrderPosition(Status.Name, 999);                     //то ставим в конец списка
                    getPositionForSortingAchiev++;
                    break;
                }
                else
                {
                    // Example: with one completed achievement moved earlier, an item whose enum
                    // index is 4 is asked for sibling index 3.
                    SetOrderPosition(Status.Name, (int)Status.Name - getPositionForSortingAchiev);    //то стандартная расстановка
                }
            }
        }
    }

    public void SetOrderPosition(Achievement.eType Achiev, int position)
    {
        // -1 and 999 are sentinels, not real indices; any other value is used directly as a
        // sibling index.
        if (position == -1)                                                                                                     //если -1, то в начало иерархии
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetAsFirstSibling();
        }
        else if (position == 999)                                                                                               //если 999, то в конец иерархии
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetAsLastSibling();
        }
        else
        {
            AchievementItems[(int)Achiev].gameObject.transform.SetSiblingIndex(position);                                       //иначе ставим точно по списку
        }
    }

    #region EventsUpdating
    //колбек после получения любой награды - после получения награды за достижение - поменять местами
    private void OnPlayerReceivedAchievement(Achievement.eType Achiev, int level)
    {
        UpdateAchievementDescription(Achiev);            //обновление описания достижения
        UpdateAchievementProgress(Achiev);               //обновление маятника
        UpdateAchievementIconBackground(Achiev);         //обновление фона иконки
        UpdateAchievementAwardIcon(Achiev);              //обновление иконки лутбокса
        SortingAchievements();                           //обновление сортировки
    }

    //колбэк после изменения любых данных во ВСЕХ достижениях - вообще после любого действия с достижениями
    private void OnAchievementDataChanged(Achievement.eType Achiev)
    {
        SortingAchievements();                            //обновление сортировки - если изменилась дата или появились лутоксы - сортируемся еще раз
        UpdateAchievementBackground(Achiev);              //обновление фона объекта - если оно выполнено до конца - например выполнено последнее достижение
        UpdateAchievementAwardIcon(Achiev);
    }

    //обновление всех достижений при открытии меню - чтобы были актуальные данные - вызывается в Show
    private void UpdateAllAchievementsData()
    {
        // Loops over the eType count and assumes an item exists for each value, so it must match
        // Achievements.Count.
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<Achievement.eType>(); i++)
        {
            UpdateAchievementDescription((Achievement.eType)i);  //обновление описания достижения
            UpdateAchievementProgress((Achievement.eType)i);     //обновление маятника
            UpdateAchievementIconBackground((Achievement.eType)i);   //обновление фона иконки
            UpdateAchievementAwardIcon((Achievement.eType)i);        //обновление иконки лутбокса
            UpdateAchievementBackground((Achievement.eType)i);
            UpdateAchievementAwardIcon((Achievement.eType)i);
        }
        SortingAchievements();                                   //обновление сортировки
    }

    #endregion


    #region UIButtonsEvents
    //клик на кнопку лутбокса
    public void ClickOnLootboxButton(int lootboxID)
    {
        // With no lootbox of this type only the info dialog opens; otherwise the opening screen
        // takes over from this menu.
        if (_player.LootboxData.GetCountLootBox((LootboxManager.eType)lootboxID) < 1)           //если у игрока нету лутбоксов такого типа
        {
            InfoDialog.Show("You don't have such loot boxes any more.\nIf you want to get more loot boxes, complete new tasks or purchase them in the shop", (int)MI_AchievementsInfoDialog.eActualDialog.None, true, false);       //выводим окошко с инфой об отсутствии такого типа лутбокса
        }
        else
        {
            Hide();                                                                             //иначе скрываем меню достижений
            MI_Menu.Link.OpenLootbox.SetOpenLootboxType(lootboxID);                             //запускаем открытие лутбокса
            MI_Menu.Link.OpenLootbox.Show();
        }
    }
    #endregion


    #region InterfaceOpenAndCloseScripts
    public void Show()
    {
        gameObject.SetActive(true);         //показываем меню
        LootboxCamera.gameObject.SetActive(true);

        UpdateAllLootboxCountText();        //обновляем кол-во лутбоксов
        // Show can run before Start has found the player, so the data refresh is skipped in that
        // case.
        if (_player != null)                //обновляем состояние достижений
        {
            UpdateAllAchievementsData();
        }
    }
    public void Hide()
    {
        gameObject.SetActive(false);        //скрываем меню
        LootboxCamera.gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        // Subscribing only while enabled keeps a hidden menu from being updated; every += here
        // needs a matching -= in OnDisable.
        DelegatesManager.OnPlayerReceivedAchievement += OnPlayerReceivedAchievement;              //подключение к ивенту когда получил достижение - если получил достижение
        DelegatesManager.OnAchievementDataChanged += OnAchievementDataChanged;                    //подключение к делегату чтобы пересортировать объекты заного
        DelegatesManager.OnLootboxIconPulsed += UpdateAllLootboxCountText;                      //подключение к делегату чтобы обновить данные об лутбоксах под монетками
    }
    private void OnDisable()
    {
        DelegatesManager.OnPlayerReceivedAchievement -= OnPlayerReceivedAchievement;              //отключение от ивента получения достижения
        DelegatesManager.OnAchievementDataChanged -= OnAchievementDataChanged;                    //отключение от делегата пересортировки объектов
        DelegatesManager.OnLootboxIconPulsed -= UpdateAllLootboxCountText;                      //отключение от делегата обновления данных об лутбоксах
    }
    #endregion

}
