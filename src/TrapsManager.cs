using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the level's traps (its children): the cemetery zones and every ITrap, placed at a round start.
/// </summary>
public class TrapsManager : MonoBehaviour
{
    public static TrapsManager Link;

    public List<TrapDebuffDamage> PoolDebuffDamage;

    void Awake()
    {
        Link = this;
        // Filled here, before FoodManager.Start sizes the cemetery food by it.
        PoolDebuffDamage = new List<TrapDebuffDamage>(GetComponentsInChildren<TrapDebuffDamage>(true));
    }

    public void SpawnTraps()
    {
        foreach (ITrap trap in GetComponentsInChildren<ITrap>(true))
        {
            trap.Spawn();
        }
    }
}
