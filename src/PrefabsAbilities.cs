using System.Collections.Generic;
using UnityEngine;

// Каталог способностей для барабана магазина.
public class PrefabsAbilities : MonoBehaviour
{
    public static PrefabsAbilities Link;

    public List<AbilitiesElement> PoolAbilitiesData = new List<AbilitiesElement>();  // in Abilities.eType order

    void Awake()
    {
        Link = this;
    }
}
