using System;
using UnityEngine;

namespace Weapons
{
    // Один вид оружия в WeaponsManager.Guns (порядок = WeaponsManager.eType); варианты по ViewID.
    [Serializable]
    public class WeaponEntity
    {
        public WeaponsManager.eType Type;
        public Mesh[] Mesh;                 // one variant per mesh
        public Sprite[] Sprite;             // icon per variant
        public WeaponParams[] Params;       // rebuilt by WeaponsManager from remote settings
    }
}
