using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Game mode screen: after a mode is picked it shows loading, then loads the Game scene when a
/// short countdown runs out.
/// </summary>
public class MI_MenuGameMode : MonoBehaviour, IMenu
{
    public GameObject[] PlayerCameraGameMode;    //камера игрока
    public GameObject GameModeInterface;         //интерфейс выбора режима игры
    public GameObject ChangeGameModeInterface;   //интерфейс смены режима игры
    public GameObject LoadingInterface;          //интерфейс загрузки игры
    /// <summary>
    /// A large start value keeps Update from loading the scene before a mode is chosen.
    /// </summary>
    private float _timerToStartGame = 999999f; //какое время до старта игры

    #region BasicFuncForInterface
    void Start()
    {

    }

    void Update()
    {
        //если таймер больше 0, то отнимаем, иначе стартуем игру
        if (_timerToStartGame > 0)
        {
            _timerToStartGame -= Time.deltaTime;
        }
        else
        {
            // Reset to float.MaxValue so the scene load is requested only once per countdown.
            _timerToStartGame = float.MaxValue;
            LoadNewGameLevel();
        }
    }

    public void LoadNewGameLevel()
    {
        SceneManager.LoadScene("Game");
    }

    //метод отображения - просто включение объекта
    public void Show()
    {
        GameModeInterface.SetActive(true);
        LoadingInterface.SetActive(false);

        foreach (GameObject PlayerCamera in PlayerCameraGameMode)
        {
            PlayerCamera.SetActive(false);       //выключение камер игрока
        }

        MI_Menu.Link.Main.Hide();             //выключаем фон
    }

    //метод закрытия - просто выключение объекта
    public void Hide()
    {
        GameModeInterface.SetActive(false);
        LoadingInterface.SetActive(false);

        foreach (GameObject PlayerCamera in PlayerCameraGameMode)
        {
            PlayerCamera.SetActive(true);       //включение камер игрока
        }
    }

    #endregion

    //клик на конкретный режим игры
    public void ChooseGameMode(string gameMode)
    {
        Show();

        // The mode is matched by enum name; an unknown string keeps the current mode but the load
        // still starts.
        if (gameMode == GameMode.eGameMode.Classic.ToString())                //если выбрал классический режим
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Classic);              //задаем режим игры
        }
        else if (gameMode == GameMode.eGameMode.Survive.ToString())                          //иначе если выбран выживание
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Survive);             //задаем режим игры
        }
        else if (gameMode == GameMode.eGameMode.Scavenger.ToString())                                          //иначе если выбран сканведжер
        {
            GameMode.Link.SetGameMode(GameMode.eGameMode.Scavenger);             //задаем режим игры
        }

        // In the editor the delay is 0.1 s; on device a random 1–2 s.
        if (Application.isEditor) _timerToStartGame = 0.1f;                    //если игра запущена в режиме редактора, то запускаем сразу
        else _timerToStartGame = UnityEngine.Random.Range(1.0f, 2.0f);         //иначе в случайный момент времени
        ChangeGameModeInterface.SetActive(false);                              //выключаем интерфейс смены режима игры
        LoadingInterface.SetActive(true);                                      //включаем интерфейс загрузки
        Analytics.Link.SelectGameMode(gameMode);                               //аналитика
    }
}
