/*
 * Keeps one countdown in seconds per buff type for a monster. ActivateBuff sets a timer, and each
 * Update call counts the running timers down and clears each one that reaches zero. IsBuffActive
 * reports a timer above zero. While Regeneration runs, each Update call heals the monster, and for
 * a Player the activation and the end of each buff are also reported to its PlayerBuffs.
 */
using UnityEngine;

/// <summary>
/// Timed buffs of a monster (given by the buff rock). Each buff runs for its duration; the monster's
/// speed, damage, health and food DNA read them while active.
/// </summary>
public class Buffs
{
    public enum eType { DoubleDNA, Acceleration, Regeneration, DoubleDamage, Shield }

    // Duration used when ActivateBuff gets -1.
    public static float DefaultBuffDuration = 15f;

    private Monster _monster;
    /// <summary>
    /// There is one slot per eType value, indexed by (int)eType; a value of 0 or less means the
    /// buff is off.
    /// </summary>
    private float[] _timers = new float[Helper.EnumUtil.GetCountEnumElements<eType>()];

    public Buffs(Monster monster)
    {
        _monster = monster;
    }

    public void ActivateBuff(int id, float duration)
    {
        // Any negative duration falls back to the default, not just -1. Activating a running buff
        // restarts its timer instead of adding time to it.
        if (duration < 0)
        {
            duration = DefaultBuffDuration;
        }

        _timers[id] = duration;

        if (_monster is Player)
        {
            ((Player)_monster).PlayerBuffs.OnBuffActivated((eType)id);
            DelegatesManager.OnPlayerTakeBuffBonus();
        }
    }

    public bool IsBuffActive(eType type)
    {
        return _timers[(int)type] > 0;
    }

    public void Update()
    {
        for (int i = 0; i < _timers.Length; i++)
        {
            if (_timers[i] <= 0)
            {
                continue;
            }

            // Healing comes before the decrement, so the frame that ends Regeneration still heals.
            if ((eType)i == eType.Regeneration)
            {
                _monster.RegenerateHealth();
            }

            _timers[i] -= Time.deltaTime;
            if (_timers[i] <= 0)
            {
                DeActivateBuff(i);
            }
        }
    }

    public void DeActivateAllBuffs()
    {
        for (int i = 0; i < _timers.Length; i++)
        {
            if (_timers[i] > 0)
            {
                DeActivateBuff(i);
            }
        }
    }

    private void DeActivateBuff(int id)
    {
        _timers[id] = 0;

        if (_monster is Player)
        {
            ((Player)_monster).PlayerBuffs.OnBuffDeactivated((eType)id);
        }
    }
}
