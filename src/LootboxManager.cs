using UnityEngine;

// Лутбоксы: виды коробок, их картинки и генерация приза (приз выплачивает LootboxData).
// Текущий приз: PlayerPrefs "LootboxPrize_Type"/"LootboxPrize_Value" (-1 = уже выдан) + поля для скина/оружия.
public class LootboxManager : MonoBehaviour
{
    public enum eType { Type1, Type2, Type3 }       // Type3 - the rare box
    public enum ePrizeType { DNA = 0, LVLPoints = 1, SkinElement = 2, Weapon = 3 }

    // Диапазон значения приза, min и max включительно.
    public class LootboxPrizes
    {
        private int _min, _max;

        public LootboxPrizes(int min, int max)
        {
            SetRange(min, max);
        }

        public void SetRange(int min, int max)
        {
            _min = min;
            _max = max;
        }

        public int GetRandomValue()
        {
            return Random.Range(_min, _max + 1);
        }
    }

    public static LootboxManager Link;

    public Mesh[] meshLootbox;              // by (int)eType
    public Sprite[] sprPrizeIcon;           // by (int)ePrizeType (DNA, LVLPoints)
    public Sprite[] sprPrizeBackground;     // 0 DNA, 1 LVLPoints, 2 skin, 3 weapon
    public Sprite[] sprLootbox;             // by (int)eType
    public Sprite sprEmpty;                 // no more boxes

    // Шансы по типу коробки, %: ДНК, лвл поинты, карта скина; остаток - карта оружия.
    private readonly int[,] _prizeChance = { { 60, 15, 15 }, { 45, 20, 20 }, { 30, 20, 30 } };
    private readonly LootboxPrizes[] _prizeDNA = { new LootboxPrizes(100, 300), new LootboxPrizes(300, 700), new LootboxPrizes(800, 1500) };
    private readonly LootboxPrizes[] _prizeLVLPoints = { new LootboxPrizes(1, 1), new LootboxPrizes(1, 2), new LootboxPrizes(2, 3) };
    private readonly LootboxPrizes[] _prizeCards = { new LootboxPrizes(1, 2), new LootboxPrizes(2, 3), new LootboxPrizes(3, 5) };

    private MonsterSkin.eSkinElement _actualSkinPart;
    private ActiveMonsterSkinElement _actualSkinElement;
    private Weapons.WeaponType _actualWeapon;

    void Awake()
    {
        Link = this;
    }

    // Случайный приз для коробки данного типа; если карту скина/оружия дать нечем - ДНК.
    public void GeneratePrize(eType box)
    {
        int b = (int)box;
        int roll = Random.Range(0, 100);
        ePrizeType type = ePrizeType.DNA;
        int value = _prizeDNA[b].GetRandomValue();
        int dnaLimit = _prizeChance[b, 0];
        int lvlLimit = dnaLimit + _prizeChance[b, 1];
        int skinLimit = lvlLimit + _prizeChance[b, 2];

        if (roll >= dnaLimit && roll < lvlLimit)
        {
            type = ePrizeType.LVLPoints;
            value = _prizeLVLPoints[b].GetRandomValue();
        }
        else if (roll >= lvlLimit && roll < skinLimit)
        {
            GeneratedSkinElement skin = MonsterSkin.GenerateRandomSkinElement();
            if (skin.element != null)
            {
                SetActualPrizeSkinElement(skin.partType, skin.element);
                type = ePrizeType.SkinElement;
                value = _prizeCards[b].GetRandomValue();
            }
        }
        else if (roll >= skinLimit)
        {
            Weapons.WeaponType weapon = Weapons.WeaponsManager.GenerateRandomWeapon();
            if (weapon != null)
            {
                _actualWeapon = weapon;
                type = ePrizeType.Weapon;
                value = _prizeCards[b].GetRandomValue();
            }
        }

        PlayerPrefs.SetInt("LootboxPrize_Type", (int)type);
        PlayerPrefs.SetInt("LootboxPrize_Value", value);
    }

    public ePrizeType GetActualPrizeType()
    {
        return (ePrizeType)PlayerPrefs.GetInt("LootboxPrize_Type");
    }

    // Amount of DNA / LVL points, or the number of discount cards; -1 = already paid.
    public int GetActualPrizeValue()
    {
        return PlayerPrefs.GetInt("LootboxPrize_Value");
    }

    public void ResetPrizeValue()
    {
        PlayerPrefs.SetInt("LootboxPrize_Value", -1);
    }

    public MonsterSkin.eSkinElement GetActualSkinPart()
    {
        return _actualSkinPart;
    }

    public ActiveMonsterSkinElement GetActualPrizeSkinElement()
    {
        return _actualSkinElement;
    }

    public void SetActualPrizeSkinElement(MonsterSkin.eSkinElement part, ActiveMonsterSkinElement element)
    {
        _actualSkinPart = part;
        _actualSkinElement = element;
    }

    public void ResetActualPrizeSkinElement()
    {
        _actualSkinElement = null;
    }

    public Weapons.WeaponType GetActualPrizeWeapon()
    {
        return _actualWeapon;
    }

    public void ResetActualPrizeWeapon()
    {
        _actualWeapon = null;
    }

    // Коробка за уровень достижения: 0-1 обычная, 2-3 средняя, 4 и 5 (одноэтапные достижения) редкая.
    public eType GetLootboxLevelForAchievement(int level)
    {
        if (level <= 1) return eType.Type1;
        if (level <= 3) return eType.Type2;
        return eType.Type3;
    }
}
