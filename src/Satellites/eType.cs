namespace Satellites
{
    /// <summary>
    /// Satellite kinds; (int) indexes PrefabsSatellites.PoolSatellitesData.
    /// </summary>
    public enum eType
    {
        Fish
    }
}
