using System;
using UnityEngine;

// Часть скина в каталоге PrefabsMonsterSkin; Status - куплена ли она игроком.
[Serializable]
public class MonsterSkinElement : IDrumElement
{
    public enum eElementStatus { NotBought = 0, Bought = 1 }

    public MonsterSkin.eSkinElement PartType;
    public MonsterSkin.eSkinCategory Category;
    public MonsterSkin.eSkinType Type;
    public int Identifier;              // index in its catalogue array
    public int CostDNA;
    public eElementStatus Status;
    public Sprite Icon;
    public Mesh Mesh;
    public Material Material;
    public int DamageImpact;
    public int MaxHealthImpact;
    public int SpeedImpact;

    public Sprite GetIcon()
    {
        return Icon;
    }

    public StoreDrum.eElementStatus GetStatus()
    {
        return Status == eElementStatus.Bought ? StoreDrum.eElementStatus.Bought : StoreDrum.eElementStatus.NotBought;
    }

    public int GetDNACost()
    {
        return CostDNA;
    }

    // Skin parts are priced in DNA only.
    public int GetLVLPointsCost()
    {
        return 0;
    }
}
