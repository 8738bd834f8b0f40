using UnityEngine;

public class GameConstants : MonoBehaviour
{    
    /// <summary> Standart camera movement speed. </summary>
    public const int cameraStandartSpeed = 5;

    /// <summary> Size game field. </summary>
    public static int[] fieldWidth = new int[] {180, 170, 150};
    public static int[] fieldHeight = new int[] {180, 180, 170};

    /// <summary> Count bots in game mode </summary>
    public static int GameMode_CountBot(GameMode.eGameMode gMode)
    {
        // Only Survive gets 12 bots; every other mode gets 10.
        if (gMode == GameMode.eGameMode.Survive) {
            return 12;
        }

        return 10;
    }
    /// <summary> Count victims in game mode </summary>
    public static int GameMode_CountWorms(GameMode.eGameMode gMode)
    {        
        // Conquest and all other modes get 2 worms; only Survive gets 4.
        if (gMode == GameMode.eGameMode.Conquest) {
            return 2;
        } else if (gMode == GameMode.eGameMode.Survive) {
            return 4;
        } 

        return 2;
    }

    /// <summary> Enemy find between repeat (sec). </summary>
    public static float FreqEnemyFindEnemy = 0.5f;
    /// <summary> Distance to enemy attack or escape </summary>
    public static int DistanceToEnemyAttackOrEscape = 6;
    public static float DistanceToEnemyAttackOrEscape_LevelCoef = 0.08f;

    /// <summary> Distance to food (eat, poop, etc) </summary>
    public static float DistanceToEnemyFindFood = 8f;

    /// <summary> When enmy is found, we know how far it will pursue </summary>
    public static float DistanceToEnemyPursuitEnemy_LevelCoef = 0.15f;
    /// <summary> Distance enemy spawn regarding player </summary>
    public static int DistanceEnemySpawnRegardingPlayer = 7;
    
    public static int ExpForKillEnemy(int botLevel, int playerLevel)
    {
        int result;

        // Once the player is 5 or more levels above the bot, the reward is just botLevel.
        // Otherwise the formula is 2 * bot * (1 + (bot - player) / 10), truncated toward zero. Bot
        // 4 and player 6 give 6.4, so 6. Bot 10 and player 8 give 24. This branch stops the
        // formula reaching zero, which it would at a gap of 10.
        if (playerLevel - botLevel >= 5) {   //Свыше 5 убийство убийство мобов не даёт прироста
            result = botLevel;
        } else {
            float levelDifference = botLevel - playerLevel;
            result = (int)(2 * botLevel * (1 + (levelDifference/10.0f)));
        }
        
        return result;
    }

    /// <summary> Duration default reload buff (attack level). </summary>
    public static float defaultReloadBuffDuration = 30;

    /// <summary> Bonus DNA for player when taking a buff </summary>
    public static int defaultBuffBonusDNA = 50;

    public static int CurrencyExchangeLVLToDNA = 1000;
    public static int CurrencyExchangeDNAToLVL = 1500;

    public static int FORM_COUNT_CATEGORIES = 1;
    public static int FORM_COUNT_TYPES_IN_CATEGORY = 3;
    public static int FORM_COUNT_ELEMENTS_IN_TYPE = 3;
    public static int MAX_COUNT_MONSTER_FORM = 3;
    public static int MAX_COUNT_MONSTER_TYPE_FORM = 6;
    public static int MAX_COUNT_ORG_MONSTER_MISC = 3;
    public static int MAX_COUNT_MEC_MONSTER_MISC = 3;
    public static int MAX_COUNT_ABILITIES = 3;    

    public static int DurationSurviveMode = 60;
    public static int DurationScavengerMode = 60;
    public static int ScavengerRecoverTime = 5;

    public static int AddMoneyForQuest = 50;
    public static int RewardForFinishQuest = 200; //More than 'AddMoneyForQuest'
    public static int DelayPlayerQuest = 120;

    public static int AdsRewardLimitTime = 60;
    public static int MaxRewardDNAForAds = 1000; 
    public static int MaxRewardLVLPointsForAds = 10; 
    public static int TimeToHideEndRoundAdsButton = 10; 

    public static int AppleIDMark = 0; 
}
