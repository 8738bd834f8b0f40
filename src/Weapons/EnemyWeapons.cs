using System.Collections.Generic;
using UnityEngine;

namespace Weapons
{
    // Выбор случайного оружия из WeaponsManager.Guns по уровню (для ботов и призов игроку).
    public class EnemyWeapons : MonoBehaviour
    {
        public static EnemyWeapons Link;

        void Awake()
        {
            Link = this;
        }

        // A variant fits when it has a mesh and its ViewID (drum position) is <= level.
        // onlyNotBought: skip what the player already owns (prize cards). Null when nothing fits.
        public WeaponType GetRandomWeapon(int playerLevel, bool onlyNotBought)
        {
            List<WeaponType> candidates = new List<WeaponType>();
            List<WeaponEntity> guns = WeaponsManager.Link.Guns;

            for (int t = 0; t < guns.Count; t++)
            {
                for (int v = 0; v < guns[t].Mesh.Length && v <= playerLevel; v++)
                {
                    if (guns[t].Mesh[v] == null) continue;
                    if (onlyNotBought && MI_Menu.Link.player.WeaponData.IsBought((WeaponsManager.eType)t, v)) continue;
                    candidates.Add(new WeaponType((WeaponsManager.eType)t, v));
                }
            }

            if (candidates.Count == 0) return null;
            return candidates[Random.Range(0, candidates.Count)];
        }
    }
}
