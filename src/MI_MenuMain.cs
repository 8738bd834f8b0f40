using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using cakeslice;

//данный скрипт отвечает за базовые функции интерфейса главного экрана игры

public class MI_MenuMain : MonoBehaviour, IMenu
{
    public Camera SceneCamera;                       //камера сцены
    public GameObject[] PlayerMenuCamera;             //камеры игрока
    public GameObject objTips;                          //объект - подсказка - стрелочки
    public Image imgSoundSpr;                        //спрайт звука
    public Sprite[] sprSound;                            //спрайты звука
    public RewardUIController DailyRewardMenu;       //меню обновления бонусов
    public InputField inptInputName;                 //инпут филд ника игрока
    public Text txtPlayerNickNameField;              //текст филд ника игрока
    public Transform parentForPlayer;                //родитель для игрока в сцене
    public Animator animatorButtonsPanel;            //панель с кнопками + аниматор

    //структура для обьектов на сцене - для выделения изменеий
    [System.Serializable]
    public class OutlineArray
    {
        public cakeslice.Outline[] OutlineComponent;
    };

    //список объектов на сцене который можно выделять
    public enum eOutlineObjects { Monster, LootboxStone, Chest }
    #region BasicFuncForInterface
    void Start()
    {
        updateSoundSprite();                                        //обновить спрайт звука
        UpdateNickNameField();                                      //обновить текст филд ника
    }

    private void Update()
    {
        // Called every frame; pulsing is driven by these per-frame calls.
        DelegatesManager.OnPulseUIElement("ButPlay");       //пульсация кнопки play
        DelegatesManager.OnPulseUIElement("ClickText");     //пульсация текста - нажмите где нить здесь
    }

    //метод отображения - просто включение объекта
    public void Show()
    {
        gameObject.SetActive(true);
        foreach (GameObject PlayerCamera in PlayerMenuCamera)
        {
            PlayerCamera.SetActive(true);             //включение камер игрока
        }

        AudioManager.Link.playMenuMusic();
        // The player is reparented under parentForPlayer and reset to local zero and unit scale,
        // so other screens may move it freely.
        if (MI_Menu.Link.player != null)
        {
            MI_Menu.Link.player.SetRotY(0);                                                        //ставим игрока вперед скином
            MI_Menu.Link.player.gameObject.transform.SetParent(parentForPlayer);                    //ставим игрока в обьект-родитель
            MI_Menu.Link.player.gameObject.transform.localPosition = Vector3.zero;                       //ставим игрока в центр
            MI_Menu.Link.player.gameObject.transform.localScale = Vector3.one;                                 //ставим игрока с нормальным размером
        }
        SceneCamera.gameObject.SetActive(true);                                                   //включение камеры сцены
        if (BonusChestManager.Link != null)                                                       //включение сундука - если он доступен (если награда за вход уже была)
        {
            // A closed chest means a reward is available now; an open chest means it was already
            // taken.
            if (DailyRewardController.Instance.CanRewardNow())                                      //если доступен призовой сундук
            {
                BonusChestManager.Link.SetVisualChestStatus(false);                             //ставим его в положение закрытого
            }
            else                                                                                    //иначе ставим его в положение отрытого
            {
                BonusChestManager.Link.SetVisualChestStatus(true);
            }
        }

        UpdateTipsObjectStatus();                                                           //обновить позицию и статус объекта-подсказки

        // Counts menu openings; on the 5th the offer wall is shown and the counter is deleted,
        // which reads as 0 and starts a new cycle.
        PlayerPrefs.SetInt("OfferWall_ShowFreq", PlayerPrefs.GetInt("OfferWall_ShowFreq") + 1);         //увеличиваем счётчик показов меню
        if (PlayerPrefs.GetInt("OfferWall_ShowFreq") == 5)
        {
            MI_Menu.Link.OfferWall.Show();
            PlayerPrefs.DeleteKey("OfferWall_ShowFreq");
        }
    }

    //метод закрытия - просто выключение объекта
    public void Hide()
    {
        gameObject.SetActive(false);

        foreach (GameObject PlayerCamera in PlayerMenuCamera)
        {
            PlayerCamera.SetActive(false);             //выключение камер игрока
        }
        SceneCamera.gameObject.SetActive(false);                                                   //выключение камеры сцены
    }
    #endregion

    //клик на кнопку играть - загрузка игровой сцены
    public void ClickOnPlay()
    {
        SceneManager.LoadScene("Game");
    }

    //клик на кнопку звука
    public void ClickOnChangeSoundSettings()
    {
        // A missing key reads as 0, so sound starts off until the first toggle sets it to 1.
        if (PlayerPrefs.GetInt("Settings_Sound") == 1)
        {
            PlayerPrefs.SetInt("Settings_Sound", 0);
        }
        else
        {
            PlayerPrefs.SetInt("Settings_Sound", 1);
        }
        updateSoundSprite();
    }

    public void updateSoundSprite()
    {
        if (PlayerPrefs.GetInt("Settings_Sound") == 1)
        {
            imgSoundSpr.sprite = sprSound[0];
            AudioManager.Link.onSound();
        }
        else
        {
            imgSoundSpr.sprite = sprSound[1];
            AudioManager.Link.offSound();
        }
    }

    //клик на кнопку - новости? fb
    public void ClickOnFacebookbutton()
    {
        Application.OpenURL("https://www.facebook.com/pg/examplegamestudio/posts/?ref=page_internal");
        if (AchievementsManager.Link.Player != null)
        {
            AchievementsManager.Link.Player.AchievementData.SetProgress(Achievement.eType.Socializer, 1);
        }
    }

    //клик на кнопку - другие игры разработчика
    public void ClickOnMoreGames()
    {
        Application.OpenURL("http://play.google.com/store/apps/dev?id=DEVELOPER_ID");
    }

    //клик на кнопку - просьба поставить оценку игре
    public void ClickOnRateGame()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        if (AchievementsManager.Link.Player != null)
        {
            AchievementsManager.Link.Player.AchievementData.SetProgress(Achievement.eType.Critic, 1);
        }
    }

    //клик на кнопку - призового сундука
    public void ClickOnDailyReward()
    {
        if (DailyRewardController.Instance.CanRewardNow())                      //если время пришло
        {
            Hide();

            MI_Menu.Link.OpenChest.Show();                                                  					//открываем меню сундука
        }
    }

    public void ClickOnSettingsButton()                                                        //клик на кнопку шестеренке
    {
        if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Settings_Show"))            //если открыта панель настроек
        {
            animatorButtonsPanel.SetTrigger("Settings_Hide");                                      //закрываем панель настроек
        }
        else                                                                                        //иначе
        {
            animatorButtonsPanel.SetTrigger("Settings_Show");                                      //показываем панель с настройками
            // The state is read in the same frame the trigger is set, so it still reflects the
            // panel shown before this click.
            if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Contacts_Show"))             //если была открыта панель с контактами, то закрываем её
            {
                animatorButtonsPanel.SetTrigger("Contacts_Hide");
            }
        }
    }

    public void ClickOnContactsButton()                                                        //клик на кнопку контактов
    {
        if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Contacts_Show"))            //если открыта панель контактов
        {
            animatorButtonsPanel.SetTrigger("Contacts_Hide");                                      //закрываем панель контактов
        }
        else                                                                                        //иначе
        {
            animatorButtonsPanel.SetTrigger("Contacts_Show");                                      //показываем панель с контактами
            if (animatorButtonsPanel.GetCurrentAnimatorStateInfo(0).IsName("Settings_Show"))             //если была открыта панель с настройками, то закрываем её
            {
                animatorButtonsPanel.SetTrigger("Settings_Hide");
            }
        }
    }


    public void ChangedNickName()                                                                           //вызов когда был изменён инпут филд - переводим всё в латинские буквы - и записываем в плеер префс
    {
        // Removes characters in the ranges 1040–1071 and 1072–1103 one by one; i-- keeps the next
        // character, now at index i, from being skipped.
        for (int i = 0; i < inptInputName.text.Length; i++)
        {
            if ((inptInputName.text[i] >= 1040 && inptInputName.text[i] <= 1071) || (inptInputName.text[i] >= 1072 && inptInputName.text[i] <= 1103))
            {
                inptInputName.text = inptInputName.text.Remove(i, 1);
                i--;
            }
        }
        // The filtered text is stored, so the saved nickname never contains those characters.
        PlayerPrefs.SetString("Data_Name", inptInputName.text);                                                        //записываем ник
        UpdateNickNameField();
    }

    private void UpdateNickNameField()
    {
        // An empty nickname gets alpha 200/255; a set one fades to 120/255.
        if (PlayerPrefs.GetString("Data_Name").Length < 1)                                               //если нет ника то делаем его менее выделеным
        {
            inptInputName.image.color = new Color(1, 1, 1, 200f / 255);
        }
        else
        {
            inptInputName.image.color = new Color(1, 1, 1, 120f / 255);
        }
        inptInputName.text = PlayerPrefs.GetString("Data_Name");
    }

    private void UpdateTipsObjectStatus()                                   //обновление объекта-подсказки
    {
        int countHide = 0;                                                                  //кол-во выключенных интерактивных объектов

        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>(); i++)            //обходим все интерактивные объекты
        {
            // The key is built from the enum name, e.g. "ClickOnObj_Chest"; renaming an enum value
            // loses its stored click.
            if (PlayerPrefs.GetInt("ClickOnObj_" + (eOutlineObjects)i) == 1)                          //если на объект хоть раз нажимали, то отключаем его
            {
                countHide++;
            }
        }

        // The tips arrow hides only once every interactive object has been clicked at least once.
        if (countHide == Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>())                             //если выключены все интерактивные объекты - выключаем также объект-подсказку
        {
            objTips.SetActive(false);
        }
        else                                                                                    //иначе включаем его
        {            
            objTips.SetActive(true);
        }
    }
    #region MenuInterfacesButtons

    public void ClickOnSceneObject(int objectType)                                                  //клик на интерактивный объект - выключение подсказки
    {
        // Values outside eOutlineObjects are ignored, so a button set up with a wrong index never
        // writes a key.
        if (objectType < 0 || objectType >= Helper.EnumUtil.GetCountEnumElements<eOutlineObjects>()) return;                   //если нет такого элемента в энуме - отсекаем клик
        PlayerPrefs.SetInt("ClickOnObj_" + (eOutlineObjects)objectType, 1);               //записываем что на объект нажимали для дальнейшего скрытия подсказки
    }
    #endregion
}
