using UnityEngine;
using Weapons;

/// <summary>
/// The player's weapons: the equipped one (PlayerPrefs "Weapon_SelectedType"/"Weapon_SelectedView";
/// Gloves 0 when none is saved) and the bought ones ("Weapon_Bought_&lt;eType&gt;_&lt;viewID&gt;" = 1).
/// </summary>
public class WeaponData
{
    private Player _player;
    private WeaponType _selectedWeapon;

    public WeaponData(Player player)
    {
        _player = player;
    }

    public WeaponType GetSelectedWeapon()
    {
        if (_selectedWeapon == null)
        {
            _selectedWeapon = new WeaponType((WeaponsManager.eType)PlayerPrefs.GetInt("Weapon_SelectedType"),
                PlayerPrefs.GetInt("Weapon_SelectedView"));
        }

        return _selectedWeapon;
    }

    public void SaveSelectedWeapon(WeaponType weapon)
    {
        _selectedWeapon = weapon;
        PlayerPrefs.SetInt("Weapon_SelectedType", (int)weapon.Type);
        PlayerPrefs.SetInt("Weapon_SelectedView", weapon.ViewID);
    }

    public bool IsBought(WeaponsManager.eType type, int viewID)
    {
        return PlayerPrefs.GetInt(BoughtKey(type, viewID)) == 1;
    }

    public void SetBought(WeaponsManager.eType type, int viewID)
    {
        PlayerPrefs.SetInt(BoughtKey(type, viewID), 1);
    }

    /// <summary>
    /// Pays the DNA cost less 10 % per discount card, and the LVL points cost; nothing happens when
    /// the player can't pay.
    /// </summary>
    public void Buy(WeaponsManager.eType type, int viewID)
    {
        WeaponType weapon = new WeaponType(type, viewID);
        float discountMul = Mathf.Clamp01(_player.LootboxData.GetWeaponDiscount(type, viewID) / 10f);
        int costDNA = Mathf.RoundToInt(weapon.GetDNACost() - weapon.GetDNACost() * discountMul);
        int costLVLPoints = weapon.GetLVLPointsCost();

        if (_player.PlayerData.GetPlayerDNA() < costDNA || _player.PlayerData.GetPlayerLVLPoints() < costLVLPoints)
        {
            return;
        }

        _player.PlayerData.AddPlayerDNA(-costDNA);
        _player.PlayerData.AddLVLPoints(-costLVLPoints);
        SetBought(type, viewID);

        AudioManager.Link.playShopBuy();
    }

    private static string BoughtKey(WeaponsManager.eType type, int viewID)
    {
        return "Weapon_Bought_" + type + "_" + viewID;
    }
}
