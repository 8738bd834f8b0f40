using UnityEngine;

/// <summary>
/// Marks the eat effect object of a monster (Player.EatEffect); the effect itself is played by
/// EffectsManager.
/// </summary>
public class MonsterEatEffect : MonoBehaviour
{
}
