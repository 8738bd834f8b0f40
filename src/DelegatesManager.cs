/*
 * Shared hub of game events: each public static delegate field is raised by the code that sees the
 * event and heard by components that add handlers with += and drop them with -=, as Enemy,
 * GameManager and GameModeManager do in OnEnable and OnDisable.
 */
using System;

// Общий узел игровых событий: поля-делегаты, вызываются снаружи, подписка через +=.
public static class DelegatesManager
{
    /// <summary>
    /// Every field starts as an empty delegate, so raising one with no subscribers, or after every
    /// handler is removed with -=, still has a target and doesn't throw.
    /// </summary>
    public static Action<Achievement.eType> OnAchievementDataChanged = delegate { };
    public static Action OnEnemyFreeze = delegate { };
    public static Action OnLootboxIconPulsed = delegate { };
    /// <summary>
    /// Raised for any monster, so each handler compares the first argument with its own monster
    /// before acting.
    /// </summary>
    public static Action<Monster, IDamageReason> OnMonsterDeath = delegate { };
    public static Action<Food> OnMonsterEatFood = delegate { };
    public static Action<Monster, Monster> OnMonsterKillMonster = delegate { };              // attacker, victim
    public static Action<Monster, Monster, int> OnMonsterTakeDamage = delegate { };          // victim, attacker, damage
    public static Action OnNewGameStarted = delegate { };
    public static Action<int> OnPlayerBoughtInAppPurchase = delegate { };
    public static Action<MonsterSkinElement> OnPlayerBoughtSkinElement = delegate { };
    public static Action OnPlayerCompletedQuest = delegate { };
    public static Action OnPlayerEatFood = delegate { };
    public static Action<int, int> OnPlayerExchangeCurrency = delegate { };                  // dna, lvl points
    public static Action<ImproveParams.ImproveParamTypes> OnPlayerImproveMonsterParams = delegate { };
    public static Action OnPlayerOpenedBonusChest = delegate { };
    public static Action<Achievement.eType, int> OnPlayerReceivedAchievement = delegate { }; // achievement, level
    public static Action OnPlayerRecovered = delegate { };
    public static Action OnPlayerTakeBuffBonus = delegate { };
    public static Action OnPlayerUseAbility = delegate { };
    public static Action OnPlayerWatchedRewardedVideo = delegate { };
    public static Action<string> OnPulseUIElement = delegate { };
}
