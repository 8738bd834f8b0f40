/*
 * Watches the shared food-eaten event for food listed in one cemetery zone, and asks FoodManager
 * to refill the zone after a delay.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cemetery zone: FoodManager scatters cemetery food inside it; eaten food leaves the zone and is
/// replaced RespawnFoodTime seconds later.
/// </summary>
public class TrapDebuffDamage : WorldObjectSpawner, ITrap
{
    public List<Food> FoodInZone = new List<Food>();
    public Vector3 ColliderRadius;
    public float RespawnFoodTime = 5f;

    /// <summary>
    /// Negative means idle. Each eaten zone food restarts the countdown, so several eaten within
    /// RespawnFoodTime lead to one refill.
    /// </summary>
    private float _respawnTimer = -1;

    void Awake()
    {
        ColliderRadius = GetObjectRadius(gameObject);
    }

    void OnEnable()
    {
        DelegatesManager.OnMonsterEatFood += OnMonsterEatFood;
    }

    void OnDisable()
    {
        DelegatesManager.OnMonsterEatFood -= OnMonsterEatFood;
    }

    public void Spawn()
    {
        FoodManager.Link.SpawnCemeteryFood(this);
    }

    void OnMonsterEatFood(Food food)
    {
        // Remove returns false for food not listed here, so food eaten elsewhere leaves the timer
        // alone.
        if (FoodInZone.Remove(food))
        {
            _respawnTimer = RespawnFoodTime;
        }
    }

    void Update()
    {
        if (_respawnTimer < 0)
        {
            return;
        }

        _respawnTimer -= Time.deltaTime;
        if (_respawnTimer <= 0)
        {
            _respawnTimer = -1;
            FoodManager.Link.SpawnCemeteryFood(this);
        }
    }
}
