using UnityEngine;

namespace Satellites
{
    /// <summary>
    /// Catalogue of satellite kinds, in Satellites.eType order.
    /// </summary>
    public class PrefabsSatellites : MonoBehaviour
    {
        public static PrefabsSatellites Link;

        public SatteliteElement[] PoolSatellitesData;

        void Awake()
        {
            Link = this;
        }
    }
}
