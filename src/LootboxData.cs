using UnityEngine;
using Weapons;

/// <summary>
/// The player's loot boxes in PlayerPrefs: the stock per type ("Lootbox_Count_&lt;eType&gt;"), the
/// opened box (type in "OpenLootbox_LootboxType", cards left in "OpenLootbox_Cards") and the
/// discount cards won per skin part ("Discount_Skin_&lt;part&gt;_&lt;category&gt;_&lt;type&gt;_&lt;index&gt;") and per
/// weapon ("Discount_Weapon_&lt;eType&gt;_&lt;viewID&gt;"). Each card takes 10 % off the price.
/// </summary>
public class LootboxData
{
    // A box of type Type1 holds 3 cards, each rarer type one more.
    public static int CardsInFirstLootboxType = 3;

    private Player _player;

    public LootboxData(Player player)
    {
        _player = player;
    }

    #region Stock
    public void Give(LootboxManager.eType type, int count = 1)
    {
        PlayerPrefs.SetInt(CountKey(type), GetCountLootBox(type) + count);
        DelegatesManager.OnLootboxIconPulsed();
    }

    public int GetCountLootBox(LootboxManager.eType type)
    {
        return PlayerPrefs.GetInt(CountKey(type));
    }

    /// <summary>
    /// The chosen type while it is in stock, else the first type in stock; -1 when none is left.
    /// </summary>
    public int GetNextLootbox(int openLootboxType)
    {
        if (GetCountLootBox((LootboxManager.eType)openLootboxType) > 0)
        {
            return openLootboxType;
        }

        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<LootboxManager.eType>(); i++)
        {
            if (GetCountLootBox((LootboxManager.eType)i) > 0)
            {
                return i;
            }
        }

        return -1;
    }

    public bool IsPlayerHaveAnyLootbox()
    {
        return GetNextLootbox(0) != -1;
    }
    #endregion

    #region Opened box
    public void Open(LootboxManager.eType type)
    {
        PlayerPrefs.SetInt(CountKey(type), GetCountLootBox(type) - 1);
        PlayerPrefs.SetInt("OpenLootbox_LootboxType", (int)type);
        PlayerPrefs.SetInt("OpenLootbox_Cards", CardsInFirstLootboxType + (int)type);
    }

    /// <summary>
    /// Pays the prize LootboxManager holds for the card just drawn and removes the card.
    /// </summary>
    public void TakeCardInOppenedLootbox()
    {
        PayActualPrize();
        PlayerPrefs.SetInt("OpenLootbox_Cards", GetCountCardInOppenedLootbox() - 1);
    }

    public int GetCountCardInOppenedLootbox()
    {
        return PlayerPrefs.GetInt("OpenLootbox_Cards");
    }

    /// <summary>
    /// Before a menu closes: pays a prize still held (a chest's before its card showed) and every
    /// card the opened box still holds.
    /// </summary>
    public void GivePrizeAheadOfTime()
    {
        PayActualPrize();

        while (GetCountCardInOppenedLootbox() > 0)
        {
            LootboxManager.Link.GeneratePrize((LootboxManager.eType)PlayerPrefs.GetInt("OpenLootbox_LootboxType"));
            TakeCardInOppenedLootbox();
        }
    }

    // Credits the held prize once: LootboxManager marks it paid with value -1 (none held: 0).
    private void PayActualPrize()
    {
        int value = LootboxManager.Link.GetActualPrizeValue();
        if (value < 1)
        {
            return;
        }

        switch (LootboxManager.Link.GetActualPrizeType())
        {
            case LootboxManager.ePrizeType.DNA:
                _player.PlayerData.AddPlayerDNA(value);
                break;
            case LootboxManager.ePrizeType.LVLPoints:
                _player.PlayerData.AddLVLPoints(value);
                break;
            case LootboxManager.ePrizeType.SkinElement:
                AddSkinElementDiscount(LootboxManager.Link.GetActualSkinPart(),
                    LootboxManager.Link.GetActualPrizeSkinElement(), value);
                break;
            case LootboxManager.ePrizeType.Weapon:
                AddWeaponDiscount(LootboxManager.Link.GetActualPrizeWeapon(), value);
                break;
        }

        LootboxManager.Link.ResetPrizeValue();
    }
    #endregion

    #region Discount cards
    public void AddSkinElementDiscount(MonsterSkin.eSkinElement part, ActiveMonsterSkinElement element, int cards)
    {
        string key = SkinDiscountKey(part, element);
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + cards);
    }

    public int GetSkinElementDiscount(MonsterSkin.eSkinElement part, ActiveMonsterSkinElement element)
    {
        return PlayerPrefs.GetInt(SkinDiscountKey(part, element));
    }

    // 0..1 of the price taken off: 10 % a card, 10 cards make the part free.
    public float GetSkinElementDiscountMul(MonsterSkin.eSkinElement part, ActiveMonsterSkinElement element)
    {
        return Mathf.Clamp01(GetSkinElementDiscount(part, element) / 10f);
    }

    public void AddWeaponDiscount(WeaponType weapon, int cards)
    {
        string key = WeaponDiscountKey(weapon.Type, weapon.ViewID);
        PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + cards);
    }

    public int GetWeaponDiscount(WeaponsManager.eType type, int viewID)
    {
        return PlayerPrefs.GetInt(WeaponDiscountKey(type, viewID));
    }
    #endregion

    private static string CountKey(LootboxManager.eType type)
    {
        return "Lootbox_Count_" + type;
    }

    private static string SkinDiscountKey(MonsterSkin.eSkinElement part, ActiveMonsterSkinElement element)
    {
        return "Discount_Skin_" + part + "_" + element.SkinCategory + "_" + element.SkinType + "_" + element.SkinIndex;
    }

    private static string WeaponDiscountKey(WeaponsManager.eType type, int viewID)
    {
        return "Discount_Weapon_" + type + "_" + viewID;
    }
}
