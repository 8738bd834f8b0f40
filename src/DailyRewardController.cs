using UnityEngine;

/// <summary>
/// Daily chest timer: the next reward time is kept in PlayerPrefs "DailyReward_NextTime" as Unix
/// seconds; with no saved time (first start) a reward is due.
/// </summary>
public class DailyRewardController : MonoBehaviour
{
    public static DailyRewardController Instance;

    const int RewardPeriod = 24 * 60 * 60;      //раз в сутки

    void Awake()
    {
        Instance = this;
    }

    public bool CanRewardNow()
    {
        return TimeManager.GetUnixTime() >= PlayerPrefs.GetInt("DailyReward_NextTime", 0);
    }

    public void ResetNextRewardTime()
    {
        PlayerPrefs.SetInt("DailyReward_NextTime", TimeManager.GetUnixTime() + RewardPeriod);
    }
}
