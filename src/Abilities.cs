using UnityEngine;

/// <summary>
/// The player's abilities: which are bought (PlayerPrefs "Data_Ability_&lt;eType&gt;" = 1), which
/// one is selected ("Data_SelectedAbility") and the one now running. eType order is the order of
/// PrefabsAbilities.PoolAbilitiesData and of the store's ability drum.
/// </summary>
public class Abilities
{
    public enum eType { Double_DNA, Acceleration, Regeneration }

    public eType selectedAbility;
    public int[] AbilityStatus = new int[Helper.EnumUtil.GetCountEnumElements<eType>()]; // 1 = bought

    public float AbilityDuration = 10f;

    private Player _player;
    private eType _usedAbility;
    private float _useTimer;

    public Abilities(Player player)
    {
        _player = player;

        for (int i = 0; i < AbilityStatus.Length; i++)
        {
            AbilityStatus[i] = PlayerPrefs.GetInt("Data_Ability_" + (eType)i);
            SetElementStatus(i);
        }

        selectedAbility = (eType)PlayerPrefs.GetInt("Data_SelectedAbility");
    }

    public void SelectAbility(eType type)
    {
        selectedAbility = type;
        PlayerPrefs.SetInt("Data_SelectedAbility", (int)type);
    }

    public void BuyAbility(eType type)
    {
        int cost = PrefabsAbilities.Link.PoolAbilitiesData[(int)type].CostDNA;

        if (_player.PlayerData.GetPlayerDNA() < cost)
        {
            return;
        }

        _player.PlayerData.AddPlayerDNA(-cost);
        AbilityStatus[(int)type] = 1;
        PlayerPrefs.SetInt("Data_Ability_" + type, 1);
        SetElementStatus((int)type);

        AudioManager.Link.playShopBuy();
    }

    /// <summary>
    /// Runs the selected ability for AbilityDuration seconds, if it is bought and none is running.
    /// </summary>
    public void UseAbility()
    {
        if (_useTimer > 0 || AbilityStatus[(int)selectedAbility] != 1)
        {
            return;
        }

        _usedAbility = selectedAbility;
        _useTimer = AbilityDuration;

        DelegatesManager.OnPlayerUseAbility();
    }

    public bool IsNowUsedAbility(eType type)
    {
        return _useTimer > 0 && _usedAbility == type;
    }

    public void Update()
    {
        if (_useTimer <= 0)
        {
            return;
        }

        if (_usedAbility == eType.Regeneration)
        {
            _player.RegenerateHealth();
        }

        _useTimer -= Time.deltaTime;
    }

    // The store drum reads the bought state from the catalogue element.
    private void SetElementStatus(int id)
    {
        if (PrefabsAbilities.Link == null)
        {
            return;
        }

        PrefabsAbilities.Link.PoolAbilitiesData[id].Status =
            AbilityStatus[id] == 1 ? StoreDrum.eElementStatus.Bought : StoreDrum.eElementStatus.NotBought;
    }
}
