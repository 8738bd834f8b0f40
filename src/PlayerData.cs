/*
 * Keeps the player's currencies, experience, improve params and skin in PlayerPrefs, reading the
 * stored value on every call instead of caching it. LoadFirstStartData seeds the defaults once,
 * then copies the saved improve params and skin into the Player, so the Player's Skin,
 * ImproveParam and WeaponData must already exist when it runs. The DNA and LVL point setters raise
 * the matching GameInterfaceDelegates events after each write. AddPlayerExp compares the player's
 * level before and after the write to detect a level-up.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's saved data in PlayerPrefs: DNA ("Data_DNA"), LVL points ("Data_LVLPoints"), points
/// received in total ("Data_ReceiveLVLPoints"), experience ("Data_Exp"), improve params
/// ("Data_Improve_&lt;type&gt;"), the worn skin part per slot ("Data_Skin_&lt;slot&gt;_Category/_Type/_Index")
/// and the bought parts ("Data_SkinBought_&lt;part&gt;_&lt;category&gt;_&lt;type&gt;_&lt;index&gt;" = 1).
/// </summary>
public class PlayerData
{
    private Player _player;

    public PlayerData(Player player)
    {
        _player = player;
    }

    /// <summary>
    /// On the first start writes the defaults (the four starting skin parts and the Gloves bought)
    /// and sets "FirstStart"; then loads the saved improve params and skin into the player.
    /// </summary>
    public void LoadFirstStartData()
    {
        // GetInt returns 0 for a missing key, so a fresh install takes this branch. FirstStart is
        // written last, so if the seeding is interrupted it runs again on the next start.
        if (PlayerPrefs.GetInt("FirstStart") != 1)
        {
            PlayerPrefs.SetInt("Data_DNA", 0);
            PlayerPrefs.SetInt("Data_LVLPoints", 0);
            PlayerPrefs.SetInt("Data_Exp", 0);

            for (int part = 0; part < Helper.EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>(); part++)
            {
                // For each slot, element 0 of the Organic Type1 set is marked bought and its
                // bought key is saved.
                MonsterSkinElement element = PrefabsMonsterSkin.Link.GetElement(MonsterSkin.eSkinCategory.Organic,
                    MonsterSkin.eSkinType.Type1, (MonsterSkin.eSkinElement)part, 0);
                element.Status = MonsterSkinElement.eElementStatus.Bought;
                SaveSkinElement(element);
            }

            _player.WeaponData.SetBought(Weapons.WeaponsManager.eType.Gloves, 0);

            PlayerPrefs.SetInt("FirstStart", 1);
        }

        foreach (ImproveParams.ImproveParamTypes type in System.Enum.GetValues(typeof(ImproveParams.ImproveParamTypes)))
        {
            // A missing key reads as 0, so a param that was never saved starts at 0.
            _player.ImproveParam.ImproveParam[type] = PlayerPrefs.GetInt("Data_Improve_" + type);
        }

        LoadSkin();
    }

    private void LoadSkin()
    {
        for (int slot = 0; slot < _player.Skin.ActiveSkinElement.Length; slot++)
        {
            string key = "Data_Skin_" + (MonsterSkin.eSkinElement)slot;
            // The index key alone decides. A slot without it keeps whatever ActiveSkinElement
            // already holds, even if its category or type keys exist.
            if (!PlayerPrefs.HasKey(key + "_Index"))
            {
                continue;
            }

            _player.Skin.ActiveSkinElement[slot] = new ActiveMonsterSkinElement(
                (MonsterSkin.eSkinCategory)PlayerPrefs.GetInt(key + "_Category"),
                (MonsterSkin.eSkinType)PlayerPrefs.GetInt(key + "_Type"), PlayerPrefs.GetInt(key + "_Index"));
        }

        // Marks every catalogue element whose bought key is 1. It never sets a status back to
        // NotBought, so elements already marked Bought stay that way.
        foreach (var category in PrefabsMonsterSkin.Link.Skin)
        {
            foreach (var type in category.TypeElement)
            {
                foreach (MonsterSkinElement[] part in new[] { type.ForeLimbs, type.Body, type.HindLimbs, type.Misc })
                {
                    foreach (MonsterSkinElement element in part)
                    {
                        if (PlayerPrefs.GetInt(SkinElementKey(element)) == 1)
                        {
                            element.Status = MonsterSkinElement.eElementStatus.Bought;
                        }
                    }
                }
            }
        }

        // Runs after both the worn slots and the bought statuses are restored.
        _player.Skin.UpdateSkin();
    }

    #region DNA and LVL points
    public int GetPlayerDNA()
    {
        return PlayerPrefs.GetInt("Data_DNA");
    }

    /// <summary>
    /// Example: with 250 stored, adding 50 writes 300, and SetPlayerDNA fires OnDNAUpdated.
    /// </summary>
    public void AddPlayerDNA(int value)
    {
        SetPlayerDNA(GetPlayerDNA() + value);
    }

    public void SetPlayerDNA(int value)
    {
        PlayerPrefs.SetInt("Data_DNA", value);
        GameInterfaceDelegates.OnDNAUpdated();
    }

    public int GetPlayerLVLPoints()
    {
        return PlayerPrefs.GetInt("Data_LVLPoints");
    }

    public void AddLVLPoints(int value)
    {
        SetPlayerLVLPoints(GetPlayerLVLPoints() + value);
    }

    public void SetPlayerLVLPoints(int value)
    {
        PlayerPrefs.SetInt("Data_LVLPoints", value);
        GameInterfaceDelegates.OnLVLUpdated();
    }

    // Running total of the LVL points received (quests).
    public void AddReceiveLVLPoints(int value)
    {
        // Only grows this running total; the spendable LVL points are unchanged.
        PlayerPrefs.SetInt("Data_ReceiveLVLPoints", PlayerPrefs.GetInt("Data_ReceiveLVLPoints") + value);
    }
    #endregion

    #region Experience
    public int GetPlayerExp()
    {
        return PlayerPrefs.GetInt("Data_Exp");
    }

    /// <summary>
    /// Adds experience; on a level-up gives one LVL point, reports it and returns true.
    /// </summary>
    public bool AddPlayerExp(int exp)
    {
        int oldLevel = _player.GetPlayerLevel();
        PlayerPrefs.SetInt("Data_Exp", GetPlayerExp() + exp);
        int newLevel = _player.GetPlayerLevel();

        // A gain that spans several levels still grants one LVL point and one report, because only
        // the before and after levels are compared.
        if (newLevel <= oldLevel)
        {
            return false;
        }

        AddLVLPoints(1);
        if (Analytics.Link != null)
        {
            Analytics.Link.LevelUP(newLevel, GetPlayerDNA(), GetPlayerLVLPoints(),
                PlayerPrefs.GetInt("Data_AccumDNAforLevel"));
        }

        AudioManager.Link.playLevelUP();
        return true;
    }
    #endregion

    #region Skin and improve params
    /// <summary>
    /// Writes the three keys that LoadSkin reads back; LoadSkin restores the slot only when the
    /// _Index key is present.
    /// </summary>
    public void SaveActualSkinElement(MonsterSkin.eSkinElement slot, ActiveMonsterSkinElement element)
    {
        string key = "Data_Skin_" + slot;
        PlayerPrefs.SetInt(key + "_Category", (int)element.SkinCategory);
        PlayerPrefs.SetInt(key + "_Type", (int)element.SkinType);
        PlayerPrefs.SetInt(key + "_Index", element.SkinIndex);
    }

    public void SaveSkinElement(MonsterSkinElement element)
    {
        PlayerPrefs.SetInt(SkinElementKey(element), 1);
    }

    public void SavePlayerImproveParams()
    {
        // Writes every dictionary entry, while LoadFirstStartData reads back one key per enum
        // value.
        foreach (KeyValuePair<ImproveParams.ImproveParamTypes, int> param in _player.ImproveParam.ImproveParam)
        {
            PlayerPrefs.SetInt("Data_Improve_" + param.Key, param.Value);
        }
    }

    private static string SkinElementKey(MonsterSkinElement element)
    {
        // Enum names, not numbers, form the key. Example: a Body element in Organic, Type1 with
        // Identifier 0 gives Data_SkinBought_Body_Organic_Type1_0, so renaming an enum member
        // orphans the saved purchases.
        return "Data_SkinBought_" + element.PartType + "_" + element.Category + "_" + element.Type + "_" +
               element.Identifier;
    }
    #endregion
}
