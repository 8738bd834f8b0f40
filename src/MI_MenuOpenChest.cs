using UnityEngine;
using UnityEngine.UI;

//данный скрипт отвечает за открытие призового сундука
//он является потомком родительского скрипта, который отвечает за раскрытие и описание приза из полученного чего либо

    public class MI_MenuOpenChest : MI_MenuOpenLootbox
    {
        public GameObject objChest;              //объект - сундук
        public Camera SceneCamera;                      //камера сцены
    private AnimOpenChest AnimatorChest;                         //ссылка на компонент скрипта - анимации открытия сундука

        public GameObject objAdsButton;          //объект - кнопка для показывания рекламы
    public GameObject objStoreButton;                      //кнопка перехода в мастерскую

    private Player _player;                          //тип игрока
        private bool isOpened;                           //флаг - открытия
        private bool isHasWatchedAds;                    //флаг что уже видел рекламу
        private bool isCanOpenChest;                     //является ли доступным открытие сундука

        /// <summary>
        /// Indexed by (int)LootboxManager.ePrizeType and holding a min–max range for each prize
        /// type.
        /// </summary>
        private LootboxManager.LootboxPrizes[] ChestPrizes;     //обьект призов сундука

    #region BasicFuncForInterface
    private void Awake()
        {
            AnimatorChest = objActionObject.GetComponent<AnimOpenChest>();          //взять аниматор у объекта-действия
        objAdsButton.SetActive(false);
        objStoreButton.SetActive(false);
        }

        void Start()
        {
            txtInformationText.gameObject.SetActive(true);
            ChestPrizes = new LootboxManager.LootboxPrizes[Helper.EnumUtil.GetCountEnumElements<LootboxManager.ePrizeType>()];           //инициализация массива призов

            // Defaults used until remote settings deliver values; e.g. DNA falls between 1000 and
            // 2000.
            ChestPrizes[(int)LootboxManager.ePrizeType.DNA] = new LootboxManager.LootboxPrizes(1000, 2000);                  //задание значения призов
            ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints] = new LootboxManager.LootboxPrizes(1, 1);
            ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement] = new LootboxManager.LootboxPrizes(3, 6);
            ChestPrizes[(int)LootboxManager.ePrizeType.Weapon] = new LootboxManager.LootboxPrizes(0, 0);

        HandleRemoteUpdate();                                                                                              //первое обновление параметров призов сундука 
        // Subscribing after the first manual call keeps the prizes current on later remote
        // updates.
        RemoteSettings.Updated += HandleRemoteUpdate;                                                                      //подключение к делегату удаленных настроек - чтобы обновлять призы сундука
    }

    void OnDestroy()
    {
        RemoteSettings.Updated -= HandleRemoteUpdate;
    }

    //обработчик обновления параметров удаленного сервера
    private void HandleRemoteUpdate()
    {
        // A range is applied only when the value parses to at least two numbers; otherwise the
        // previous range stays.
        int[] readValueFromString = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeDNA"));          //обновляем призы диапазона днк
        if (readValueFromString.Length >= 2) ChestPrizes[(int)LootboxManager.ePrizeType.DNA].SetRange(readValueFromString[0], readValueFromString[1]);

        readValueFromString = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeLVLPoints"));          //обновляем призы диапазона лвл поинтов
        if (readValueFromString.Length >= 2) ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints].SetRange(readValueFromString[0], readValueFromString[1]);

        readValueFromString = Helper.ReadDataFromStringToInt(RemoteSettings.GetString("Chest_PrizesRangeSkinElem"));         //обновляем призы диапазона элементов
        if (readValueFromString.Length >= 2) ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement].SetRange(readValueFromString[0], readValueFromString[1]);
    }

    //метод отображения - вызывается при открытии окна
    public override void Show()
        {
            _player = MI_Menu.Link.player;                                           //ссылка на игрока

            gameObject.SetActive(true);                                              //включение главного объекта
            SceneCamera.gameObject.SetActive(true);                                  //включение камеры сцены
            txtInformationText.gameObject.SetActive(true);

            isOpened = false;                                                        //флаг открытия - поставить в положение не открытого
            AnimatorChest.AnimationResetToDefault();                                       //сбросить анимации
            isHasWatchedAds = false;                                                 //рекламу еще не предлагали

            // isCanOpenChest is only set here, never cleared, so it stays true from an earlier
            // show.
            if (DailyRewardController.Instance.CanRewardNow())                       //если пришло время обновления призового сундука
            {
                isCanOpenChest = true;                                               //то сундук можно открыть
            }
        }

        //метод закрытия - вызывается однократно при нажатиии кнопки закрытия окна карточки приза
        public override void Hide()
        {
            gameObject.SetActive(false);                                             //выключение главного объекта
            SceneCamera.gameObject.SetActive(false);                                 //выключение камеры сцены

            // Prizes still pending on the card are handed out on close, so closing early does not
            // lose them.
            if (data != null)                                                        //если призы не забраны то отдать
                data.GivePrizeAheadOfTime();
        }
    #endregion

    #region Prizes
    public void GivePrize()                      //метод вручения подарка
    {
        // Leaves without giving anything when the stored type is above the ePrizeType count.
        if (PlayerPrefs.GetInt("LootboxPrize_Type") > Helper.EnumUtil.GetCountEnumElements<LootboxManager.ePrizeType>()) return;              //если не нашли нужного типа - выходим

    LootboxManager.ePrizeType prizeType = (LootboxManager.ePrizeType)PlayerPrefs.GetInt("LootboxPrize_Type");                       //берем тип разкодируем
        int prizeValue = PlayerPrefs.GetInt("LootboxPrize_Value");                                                 //берем значение

        // -1 marks a prize already given, so the same prize is never paid twice.
        if (prizeValue == -1) return;                                                         //если не нашли призовых значений, то выходим

        switch (prizeType)
        {
            case LootboxManager.ePrizeType.DNA: _player.PlayerData.AddPlayerDNA(prizeValue); break;    //добавляем днк
        case LootboxManager.ePrizeType.LVLPoints: _player.PlayerData.AddLVLPoints(prizeValue); break;    //добавляем лвл поинты
        case LootboxManager.ePrizeType.SkinElement:
            {
                MonsterSkin.eSkinElement typeOfSkinPart = LootboxManager.Link.GetActualSkinPart();
                ActiveMonsterSkinElement typeOfSkinElement = LootboxManager.Link.GetActualPrizeSkinElement();

                _player.LootboxData.AddSkinElementDiscount(typeOfSkinPart, typeOfSkinElement, prizeValue);        //добавляем скидку на элемент
                LootboxManager.Link.ResetActualPrizeSkinElement();                             //сбрасываем флаг
                break;
            }
        case LootboxManager.ePrizeType.Weapon:
            {
                Weapons.WeaponType typeOfWeapon = LootboxManager.Link.GetActualPrizeWeapon();

                _player.LootboxData.AddWeaponDiscount(typeOfWeapon, prizeValue);        //добавляем скидку к оружию

                LootboxManager.Link.ResetActualPrizeWeapon();                       //сбрасываем флаг
                break;
            }
        }

        // Must run after payout; it writes the -1 marker checked above.
        ResetPrizeValue();                                                               //записываем что мы поздавали подарки - чтобы потом если что не заметили что получили больше
    }
    #endregion

    #region ButtonClickEvents

    //когда нажали на кнопку увеличить награду
    public void ClickOnButtonRewardMoreChest()
    {
            if (Application.isEditor) //если мы в редакторе до сразу открываем
            {
                adsRewardChestForAds();                                              //увеличение награды сундуке
            }
            else
            {
                AdsManager.Instance.ShowRewardedVideo(adsRewardChestForAds);
            }
        // Both buttons hide right away, so the ad offer cannot be started twice from the same
        // card.
        objAdsButton.SetActive(false);
        objStoreButton.SetActive(false);
    }

    //когда нажали кнопку в мастерскую
    public void ClickOnButtonBackToStore()
    {
        MI_Menu.Link.Store.Show();
        MI_Menu.Link.Store.ShowSkinPanelTab((int)MI_MenuStore.eDrumTab.Hats);
        MI_Menu.Link.OpenChest.Hide();
        AudioManager.Link.playButtonClick();
    }


    /// <summary>
    /// Ad reward callback: re-arms the chest so TapToChest can roll a new prize.
    /// </summary>
    public void adsRewardChestForAds()
    {
        isCanOpenChest = true;                                                   //то сундук можно открыть
        ResetChestStatus();
    }           //колбэк - если сработал ивент можно ре-рандомить сундук
    #endregion

    #region MainFuncScripts
    public void TapToChest()                        //нажали на сундук
    {
        if (isOpened) return;                                //если уже открывали то выходим

    if (!isCanOpenChest)          //если сундук нельзя открыть (видимо, игрок просто закрыл приз, а мы его вновь даем.)
        {
            return;
        }

        GeneratePrize();                                                                //генерируем приз за открытие сундука

        // The next reward time is set on opening, before the prize is given on the card.
        DailyRewardController.Instance.ResetNextRewardTime();                                           //проставляем время следующего сундука
        AnimatorChest.AnimationMoveChest();                                                  //анимация - открытия/обновления вверх/ открытие сундука
        txtInformationText.gameObject.SetActive(false);                             //выключаем инфо текст
        DelegatesManager.OnPlayerOpenedBonusChest();                                    //открываем сундук - обновляем данные - тем самым выключаем вынимание фоновое призового сундука
        isOpened = true;                                                                //ставим что мы открыли
    }

    //вспомогательная функция - генерация приза - чтобы не запутаться лишний раз в обьекте
    private void GeneratePrize()
    {
        // Roll 0–100: below 70 gives DNA; 70–89 gives a skin element, or DNA when none was
        // generated; 90–100 gives level points.
        int getPrizeChance = UnityEngine.Random.Range(0, 101);              //случайное число, по которому выбирается тип приза

    GeneratedSkinElement skinElementType = MonsterSkin.GenerateRandomSkinElement();            //генерим рандомную вещь
        ActiveMonsterSkinElement skinElement = skinElementType.element;                             //какая вещь в результате
        MonsterSkin.eSkinElement partType = skinElementType.partType;                                 //какого типа вещь


        if (getPrizeChance < 70 || (getPrizeChance < 90 && skinElement == null))                    //дался приз - ДНК
        {
            // Stored type numbers must match ePrizeType: 0 is DNA, 2 is SkinElement, 1 is
            // LVLPoints.
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.DNA);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.DNA].GetRandomValue());
        }
        else if (getPrizeChance < 90)         //дался приз - скиновая вещь
        {
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.SkinElement);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.SkinElement].GetRandomValue());
            LootboxManager.Link.SetActualPrizeSkinElement(partType, skinElement);
        }
        else                                  //дался приз - лвл поинты
        {
            PlayerPrefs.SetInt("LootboxPrize_Type", (int)LootboxManager.ePrizeType.LVLPoints);
            PlayerPrefs.SetInt("LootboxPrize_Value", ChestPrizes[(int)LootboxManager.ePrizeType.LVLPoints].GetRandomValue());
        }

        UpdateCardInfo();
    }

    //обнуление награды - вызывается когда получаем награду - чтобы записать что уже получили подарок
    public void ResetPrizeValue()
    {
        PlayerPrefs.SetInt("LootboxPrize_Value", -1);                                               //обнуление значения
        PlayerPrefs.DeleteKey("LootboxPrize_Type");                                                 //обн тип приза
    }
    #endregion

    //колбэк срабатывает когда открылась карта приза - передавать призы
    public override void OnPrizeCardShowed()
    {
        GivePrize();                                     //вручить приз

    //делаем предложения посмотреть рекламу только 1 раз
    if (!isHasWatchedAds)
        {
            // In the editor the ad button is shown even without a loaded ad, because the click
            // then grants the reward directly.
            if ((AdsManager.Instance != null && AdsManager.Instance.isRewardedAdsLoaded()) || Application.isEditor)  //если видео реклама доступна то включаем кнопку просмотра видео рекламы
            {
                objAdsButton.SetActive(true);
            }
            else                                        //иначе включаем кнопку с магазином
            {
                objStoreButton.SetActive(true);
            }

            isHasWatchedAds = true;
        }
        else
        {
            objStoreButton.SetActive(true);
        }
    }

    //сбрасываем статус призового сундука
    private void ResetChestStatus()
    {
        txtInformationText.gameObject.SetActive(true);
        AnimatorChest.AnimationResetToDefault();                                   //сбрасываем анимации
        isOpened = false;                                        //сбрасываем статус
    }
}
