/*
 * Holds the monster skin parts set in the Inspector as a lookup by category, then type, then one
 * of four part arrays, then an index. Awake publishes the instance through the static Link.
 * GetElement reads from it, and so does the static CountAvailableToBuy, which goes through Link
 * and needs Awake to have run first.
 */
using System;
using UnityEngine;

// Каталог частей скина: Skin[категория].TypeElement[тип].<слот>[индекс].
public class PrefabsMonsterSkin : MonoBehaviour
{
    [Serializable]
    public class SkinCategoryEntry
    {
        public SkinTypeEntry[] TypeElement;     // by (int)MonsterSkin.eSkinType
    }

    [Serializable]
    public class SkinTypeEntry
    {
        public MonsterSkinElement[] ForeLimbs;
        public MonsterSkinElement[] Body;
        public MonsterSkinElement[] HindLimbs;
        public MonsterSkinElement[] Misc;

        /// <summary>
        /// Any part other than ForeLimbs, Body and HindLimbs falls through to Misc.
        /// </summary>
        public MonsterSkinElement[] GetPart(MonsterSkin.eSkinElement part)
        {
            switch (part)
            {
                case MonsterSkin.eSkinElement.ForeLimbs: return ForeLimbs;
                case MonsterSkin.eSkinElement.Body: return Body;
                case MonsterSkin.eSkinElement.HindLimbs: return HindLimbs;
                default: return Misc;
            }
        }
    }

    public static PrefabsMonsterSkin Link;

    public SkinCategoryEntry[] Skin;            // by (int)MonsterSkin.eSkinCategory
    public Material[] AlphaAndMisc;             // body extra materials: 0 alpha, 1 misc

    void Awake()
    {
        Link = this;
    }

    public MonsterSkinElement GetElement(MonsterSkin.eSkinCategory category, MonsterSkin.eSkinType type,
        MonsterSkin.eSkinElement part, int index)
    {
        // Each index is used as given, so an out-of-range category, type or index throws
        // IndexOutOfRangeException.
        return Skin[(int)category].TypeElement[(int)type].GetPart(part)[index];
    }

    // Parts that can be bought (CostDNA > 0) among fore limbs, body and hind limbs of all categories, over
    // the same range as MonsterSkin.CountBoughtElements (GameConstants.FORM_COUNT_*). The caller passes -1 (all).
    public static int CountAvailableToBuy(int category)
    {
        // Each category and type adds the priced counts of three arrays. Misc is never counted, so
        // a priced Misc part does not raise the total.
        int result = 0;
        for (int c = 0; c < GameConstants.FORM_COUNT_CATEGORIES; c++)
        {
            for (int t = 0; t < GameConstants.FORM_COUNT_TYPES_IN_CATEGORY; t++)
            {
                SkinTypeEntry type = Link.Skin[c].TypeElement[t];
                result += CountPriced(type.ForeLimbs) + CountPriced(type.Body) + CountPriced(type.HindLimbs);
            }
        }
        return result;
    }

    static int CountPriced(MonsterSkinElement[] elements)
    {
        int count = 0;
        // Reads only the first FORM_COUNT_ELEMENTS_IN_TYPE slots, so each array must be at least
        // that long; extra slots are ignored.
        for (int i = 0; i < GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE; i++)
        {
            if (elements[i].CostDNA > 0) count++;
        }
        return count;
    }
}
