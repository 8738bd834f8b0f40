/*
 * Runs the store's ads: ShowAdsEveryBought counts purchases in PlayerPrefs and shows an
 * interstitial every few buys, while ClickOnWatchVideo plays a rewarded video whose callback,
 * AdsRewardMoney, pays DNA or one LVL point. GetCountRewardForAds sizes that reward from cooldown
 * timestamps and a counter, all kept in PlayerPrefs so they survive restarts. Set rewardForAdsType
 * before calling ClickOnWatchVideo, because the callback reads it when the reward is paid.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class MI_StoreAds : MonoBehaviour
{
    private Player _player;
    /// <summary>
    /// 0 asks GetCountRewardForAds for the DNA reward, and any other value takes the LVL branch,
    /// which yields 1 or -1.
    /// </summary>
    internal int rewardForAdsType;

    void Start()
    {
        _player = GameObject.FindGameObjectWithTag("Player").GetComponent<Player>();
    }

    public void ShowAdsEveryBought()
    {
        // While Data_NoAds holds 315, purchases are neither counted nor followed by ads.
        if (PlayerPrefs.GetInt("Data_NoAds") != 315)
        {
            // Counting from an empty key, calls 1 to 3 raise the count to 3 and call 4 shows the
            // ad; the key is then deleted and set again to 1, so later ads come on calls 7, 10 and
            // so on.
            if (PlayerPrefs.GetInt("Data_AdsBuyShowCount") >= 3)
            {
                if (AdsManager.Instance != null && VersionControl.Version == VersionsControls.Tortatra)
                {
                    AdsManager.Instance.ShowInterstitial();
                }
                PlayerPrefs.DeleteKey("Data_AdsBuyShowCount");
            }
            PlayerPrefs.SetInt("Data_AdsBuyShowCount", (PlayerPrefs.GetInt("Data_AdsBuyShowCount") + 1));
        }
    }

    public void ClickOnWatchVideo()
    {
        int nowTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        // Stops early while the LVL cooldown runs; GetCountRewardForAds(1) only reads PlayerPrefs,
        // so this check changes nothing.
        if (rewardForAdsType == 1 && GetCountRewardForAds(1) == -1)
        {
            return;
        }

        // Ads_LimitUnixTime holds the moment of the last DNA reward, so this compares it against
        // the current Unix time.
        if (PlayerPrefs.GetInt("Ads_LimitUnixTime") <= nowTime)
        {
            if (Application.isEditor)
            {
                AdsRewardMoney();
            }
            else
            {
                // Outside the editor the reward is paid only if the ads manager calls
                // AdsRewardMoney back.
                AdsManager.Instance.ShowRewardedVideo(AdsRewardMoney);
            }
        }

        // Close store menu
        MI_Menu.Link.Store.HideAllSubMenu();
    }

    private void AdsRewardMoney()
    {
        // For DNA this call also raises Ads_LimitCount, so each paid DNA reward steps the counter
        // once more.
        int reward = GetCountRewardForAds(rewardForAdsType);

        if (reward == -1)
        {
            return;
        }

        // LVL
        if (reward == 1)
        {
            // Only the LVL branch can return 1, because the DNA branch never returns less than
            // 150.
            _player.PlayerData.AddLVLPoints(reward);
            int nowTimeA = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
            // Storing now starts the LVL cooldown that GetCountRewardForAds(1) checks.
            PlayerPrefs.SetInt("Ads_LimitUnixTimeLVL", nowTimeA);
        }// DNA
        else
        {
            if (reward < 150)
            {
                reward = 150;
            }
            _player.PlayerData.AddPlayerDNA(reward);
            int nowTimeD = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
            // Storing now starts the DNA cooldown, and later DNA rewards fall to 500 and then 150
            // until it ends.
            PlayerPrefs.SetInt("Ads_LimitUnixTime", nowTimeD);
        }
    }

    public int GetCountRewardForAds(int currencyID)
    {
        int nowTime = (int)(System.DateTime.UtcNow - new System.DateTime(1970, 1, 1)).TotalSeconds;
        int creditsCount;
        if (currencyID == 0)
        {
            // Once AdsRewardLimitTime minutes have passed since the last DNA reward, the full
            // MaxRewardDNAForAds is paid and the counter starts again.
            if (PlayerPrefs.GetInt("Ads_LimitUnixTime") + GameConstants.AdsRewardLimitTime * 60 <= nowTime)
            {
                creditsCount = GameConstants.MaxRewardDNAForAds;
                PlayerPrefs.DeleteKey("Ads_LimitCount");
            }
            else
            {
                // Trace: the full reward leaves the counter at 1, so the next reward within the
                // cooldown pays 500 and raises it to 2, and the ones after pay 150.
                if (PlayerPrefs.GetInt("Ads_LimitCount") <= 1)
                {
                    creditsCount = 500;
                }
                else
                {
                    creditsCount = 150;
                }
            }

            PlayerPrefs.SetInt("Ads_LimitCount", (PlayerPrefs.GetInt("Ads_LimitCount") + 1));

            if (creditsCount > GameConstants.MaxRewardDNAForAds)
            {
                creditsCount = GameConstants.MaxRewardDNAForAds;
            }

            // The floor is applied after the cap, so if MaxRewardDNAForAds is below 150 the result
            // is still 150.
            if (creditsCount < 150)
            {
                creditsCount = 150;
            }
        }
        else if (PlayerPrefs.GetInt("Ads_LimitUnixTimeLVL") + GameConstants.AdsRewardLimitTime * 60 <= nowTime)
        {
            creditsCount = 1;
        }
        else
        {
            // -1 means the LVL reward is still on cooldown; callers treat it as "no reward".
            creditsCount = -1;
        }

        return creditsCount;
    }
}
