using UnityEngine;

// Режим игры: выбирается в меню, читается в сцене "Game" (объект переживает загрузку сцены).
public class GameMode : MonoBehaviour
{
    // Single is the default mode (main menu Play); Normal is the same value under another name.
    public enum eGameMode { Single, Normal = Single, Classic, Survive, Scavenger, Conquest }

    public static GameMode Link { get; private set; }

    private eGameMode _gameMode = eGameMode.Single;

    void Awake()
    {
        // One instance across scene loads; a later duplicate destroys itself.
        if (Link)
            DestroyImmediate(gameObject);
        else
        {
            Link = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    // Back in the menu (scene 0) the main menu's Play starts the default mode again.
    void OnLevelWasLoaded(int level)
    {
        if (level == 0)
            _gameMode = eGameMode.Single;
    }

    public void SetGameMode(eGameMode mode)
    {
        _gameMode = mode;
    }

    public eGameMode GetGameMode()
    {
        return _gameMode;
    }
}
