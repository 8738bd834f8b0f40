using UnityEngine;

// Меню обновления бонусов на главном экране (поле MI_MenuMain.DailyRewardMenu); код его не вызывает
public class RewardUIController : MonoBehaviour
{
}
