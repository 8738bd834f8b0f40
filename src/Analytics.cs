/*
 * Sends gameplay events to Firebase Analytics through one instance that persists across scenes and
 * is reached through the static Link. Each public method logs its event at once, built from its
 * arguments or from MonsterSkin purchase counts, and no state is kept between calls.
 */
using UnityEngine;
using Firebase.Analytics;

public class Analytics : MonoBehaviour
{    
    public static Analytics Link { get; private set; }

    void Awake()
    {
        // When a later scene brings a second copy, that copy is destroyed at once, so Link keeps
        // pointing to the first instance.
        if (Link) {
            DestroyImmediate(gameObject);
        } else {
            //Не убиваем объект при переходах между сценами
            Link = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    public void SelectGameMode(string gamemode)
    {
        //Пользователь выбрал свой режим игры
        FirebaseAnalytics.LogEvent("GameMode", new Parameter("PlayInGameMode", gamemode));
    }

    public void LevelUP(int newLVL, int countDNA, int countLVLPoints, int accumDNA)
    {
        Parameter[] parameters = {
            new Parameter(FirebaseAnalytics.ParameterLevel, newLVL),
            new Parameter("ActualDNA", countDNA),
            new Parameter("ActualLVLPoints", countLVLPoints),
            new Parameter("AccumDNAForLevel", accumDNA)
        };
        FirebaseAnalytics.LogEvent(FirebaseAnalytics.EventLevelUp, parameters);
    }

    public void MadeSkinElementPurchases()
    {
        int[] boughtCounts = new int[3];
        boughtCounts[0] = MonsterSkin.CountBoughtElementsInType(0, false);
        boughtCounts[1] = MonsterSkin.CountBoughtElementsInType(1, false);
        boughtCounts[2] = MonsterSkin.CountBoughtElementsInType(2, false);

        int sum = 0;
        for (int i = 0; i < boughtCounts.Length; i++) {
            sum += boughtCounts[i];
        }

        // The event fires only when the total across the three types is exactly 10, so it is not
        // logged again on later purchases.
        if (sum == 10) {
            // The coefficient is the largest type's share of the 10. For example, counts 5, 3 and
            // 2 give 0.5.
            float coef = Mathf.Max(boughtCounts[0], boughtCounts[1], boughtCounts[2]) / 10.0f;
            
            FirebaseAnalytics.LogEvent("Store", 
                new Parameter("BoughtElementsCoef", coef));
        }
    }

    public void ShowOfferWall()
    {
        FirebaseAnalytics.LogEvent("OfferWallShown");
    }

    public void ClickOfferWall(int adsoriap)
    {
        // Any nonzero value is logged as a buy click.
        if (adsoriap == 0) { //Take a Reward button
            FirebaseAnalytics.LogEvent("OfferWallClickOnGet");
        } else {
            FirebaseAnalytics.LogEvent("OfferWallClickOnBuy");
        }
    }
}
