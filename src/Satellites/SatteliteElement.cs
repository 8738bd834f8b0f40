using UnityEngine;

namespace Satellites
{
    /// <summary>
    /// Data of one satellite kind (Inspector list PrefabsSatellites.PoolSatellitesData).
    /// </summary>
    [System.Serializable]
    public class SatteliteElement
    {
        public Mesh Mesh;
        public float Speed = 10;
        public float AttackSpeed = 15;
        public float Area = 10;
        public float Damage = 10;
    }
}
