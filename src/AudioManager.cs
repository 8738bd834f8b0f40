using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Link { get; private set; }

    /// <summary> Audio clip. </summary>
    [Header("Audio clip")]
    public AudioClip BackGame;
    public AudioClip BackMenu;
    public AudioClip Eat;
    public AudioClip ButtonClick;
    public AudioClip ShopBuy;
    public AudioClip QuestCompleted;
    public AudioClip[] MonsterAttack;
    public AudioClip[] RandomMonsterSounds;
    public AudioClip Quest;
    public AudioClip EatenByWorm;
    public AudioClip TakeBuff;
    public AudioClip LevelUP;
    public AudioClip[] WeaponFire;
    public AudioClip KillEnemy;

    /// <summary> sources audio. </summary>
    [Header("Audio source")]
    public AudioSource sourceBackground;
    public AudioSource sourceSound;

    void Awake()
    {
        // Keeps a single persistent instance, so only one pair of sources ever plays music and
        // effects.
        if (Link) {
            DestroyImmediate(gameObject);
        } else {
            //Не убиваем объект при переходах между сценами
            Link = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    /// <summary> Play background menu music. </summary>
    public void playMenuMusic()
    {
        // Returning here keeps the menu track going without restarting it when the menu is opened
        // again.
        if (sourceBackground.clip == BackMenu) {
            return;
        }

        sourceBackground.clip = BackMenu;
        sourceBackground.Play();
    }

    /// <summary> Play background game music. </summary>
    public void playGameMusic()
    {
        if (sourceBackground.clip == BackGame) {
            return;
        }
        sourceBackground.clip = BackGame;
        sourceBackground.Play();
    }

    /// <summary> Play sound of bio matter eating. </summary>
    public void playEatSound()
    {
        // All effects share sourceSound, so starting one cuts off whichever effect is still
        // playing.
        sourceSound.clip = Eat;
        sourceSound.Play();
    }

    /// <summary> Play sound button click. </summary>
    public void playButtonClick()
    {
        sourceSound.clip = ButtonClick;
        sourceSound.Play();
    }

    /// <summary> Play sound monster attack enemy. </summary>
    public void playMonsterAttack()
    {
        // The upper bound of the integer Random.Range is exclusive, so any index from 0 to Length
        // - 1 can be picked. An empty array makes this throw.
        sourceSound.clip = MonsterAttack[Random.Range(0, MonsterAttack.Length)];
        sourceSound.Play();
    }

    /// <summary> Play sound quest completed. </summary>
    public void playQuestCompleted()
    {
        sourceSound.clip = QuestCompleted;
        sourceSound.Play();
    }

    /// <summary> Play sound Take Quest. </summary>
    public void playTakeQuestPlatform()
    {
        sourceSound.clip = Quest;
        sourceSound.Play();
    }

    /// <summary> Play sound eaten by worm. </summary>
    public void playWormKill()
    {
        sourceSound.clip = EatenByWorm;
        sourceSound.Play();
    }

    /// <summary> Play sound take buff. </summary>
    public void playTakeBuff()
    {
        sourceSound.clip = TakeBuff;
        sourceSound.Play();
    }

    /// <summary> Play sound Level UP. </summary>
    public void playLevelUP()
    {
        sourceSound.clip = LevelUP;
        sourceSound.Play();
    }

    /// <summary> Play sound Bouy Weapen or Skin. </summary>
    public void playShopBuy()
    {
        sourceSound.clip = ShopBuy;
        sourceSound.Play();
    }

    /// <summary> Play sound kill enemy. </summary>
    public void playKillEnemy()
    {
        // The counter lives in PlayerPrefs, so it carries across sessions. GetInt returns 0 for a
        // missing key, so after the delete the count restarts: kills 1 and 2 stay silent and kill
        // 3 plays the clip.
        PlayerPrefs.SetInt("SoundKillEnemy", PlayerPrefs.GetInt("SoundKillEnemy")+1);
        if (PlayerPrefs.GetInt("SoundKillEnemy") >= 3) {
            PlayerPrefs.DeleteKey("SoundKillEnemy");

            sourceSound.clip = KillEnemy;
            sourceSound.Play();
        }
    }

    /// <summary> Off sound. </summary>
    public void offSound()
    {
        // Muting leaves the clips playing silently, so unmuting resumes them where they are now
        // rather than from the start.
        sourceSound.mute = true;    
        sourceBackground.mute = true;    
    } 

    /// <summary> On sound. </summary>
    public void onSound()
    {
        sourceSound.mute = false;    
        sourceBackground.mute = false;    
    } 
} //public class AudioManager
