using UnityEngine;

/// <summary>
/// Food health values from remote settings ("Food_PercentHP", "Food_StaticHP"), read at start and
/// on every remote update.
/// </summary>
public class RemoteSettingHelper : MonoBehaviour
{
    public static RemoteSettingHelper Link;

    float _percentHPperFood = 10f;
    float _staticHPperFood = 5f;

    void Awake()
    {
        Link = this;
    }

    void Start()
    {
        ReadData();
        RemoteSettings.Updated += ReadData;
    }

    void OnDestroy()
    {
        RemoteSettings.Updated -= ReadData;
    }

    void ReadData()
    {
        _percentHPperFood = RemoteSettings.GetFloat("Food_PercentHP", _percentHPperFood);
        _staticHPperFood = RemoteSettings.GetFloat("Food_StaticHP", _staticHPperFood);
    }

    /// <summary> Percent of the eater's current health that one food heals. </summary>
    public float GetPercentHPperFood()
    {
        return _percentHPperFood;
    }

    /// <summary> Health one food heals on top of the percent. </summary>
    public float GetStaticHPperFood()
    {
        return _staticHPperFood;
    }
}
