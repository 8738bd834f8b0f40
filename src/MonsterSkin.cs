/*
 * Keeps track of which mesh and material each of a monster's four body parts wears, and swaps them
 * on the part's SkinnedMeshRenderer using the catalogue in PrefabsMonsterSkin.Link.Skin, looked up
 * by category, then type, then element index. ActiveSkinElement holds what is worn, and for a
 * Player with PlayerData it is saved on every put-on. TryOnSkinElement holds previews, and only
 * players record them. The PutOn methods correct the index, swap the assets and then record the
 * choice, and UpdateSkin reapplies either the worn set or the previews. Buying goes through
 * BuySkinElement, which charges DNA, then GiveSkinElement, which marks the element Bought, wears
 * it, saves it and refreshes the skin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonsterSkin
{
    public enum eSkinElement { ForeLimbs, Body, HindLimbs, Misc }
    public enum eSkinType { Type1, Type2, Type3 }
    public enum eSkinCategory { Organic, Mechanic };

    /// <summary>
    /// Holds one record per eSkinElement value, so slot i always means (int)eSkinElement i.
    /// GiveSkinElement and IsElementWear index it by casting the enum, so the enum order and the
    /// slot numbers used in the PutOn methods must stay in step.
    /// </summary>
    public ActiveMonsterSkinElement[] ActiveSkinElement = new ActiveMonsterSkinElement[Helper.EnumUtil
        .GetCountEnumElements<eSkinElement>()]; //0 - FR, 1 - Body, 2 - IR, 3 - Misc

    /// <summary>
    /// Holds a preview record per slot. A SkinIndex of -1, set in the constructor, means no
    /// preview, and UpdateSkin(true) then falls back to the worn record.
    /// </summary>
    public ActiveMonsterSkinElement[] TryOnSkinElement = new ActiveMonsterSkinElement[Helper.EnumUtil
        .GetCountEnumElements<eSkinElement>()]; //0 - FR, 1 - Body, 2 - IR, 3 - Misc

    /// <summary>
    /// Holds the owner. Every save, price and preview branch checks it against Player, except
    /// GiveSkinElement, which casts it without checking.
    /// </summary>
    private Monster _monster;

    //Mobs skin meshes
    public SkinnedMeshRenderer Body,
        ForeLimbs,
        HindLimbs,
        Misc;

    //Impacts
    public enum ImpactParams { Damage, MaxHealth, Speed, Misc, WeaponDamage };


    /// <summary>
    /// Looks up the four renderers by tag among the monster's children, then builds a fresh record
    /// for every slot. Only the preview records are marked -1, so before any put-on the worn
    /// records keep whatever values ActiveMonsterSkinElement is constructed with.
    /// </summary>
    public MonsterSkin(Monster monster)
    {
        Body = Helper.FindComponentInChildWithTag<SkinnedMeshRenderer>(monster.gameObject.transform, "Skin_Body");
        ForeLimbs =
            Helper.FindComponentInChildWithTag<SkinnedMeshRenderer>(monster.gameObject.transform, "Skin_ForeLimbs");
        HindLimbs =
            Helper.FindComponentInChildWithTag<SkinnedMeshRenderer>(monster.gameObject.transform, "Skin_HindLimbs");
        Misc = Helper.FindComponentInChildWithTag<SkinnedMeshRenderer>(monster.gameObject.transform, "Skin_Misc");

        for (int i = 0; i < ActiveSkinElement.Length; i++)
        {
            ActiveSkinElement[i] = new ActiveMonsterSkinElement();
            TryOnSkinElement[i] = new ActiveMonsterSkinElement();
            TryOnSkinElement[i].SkinIndex = -1;
        }

        _monster = monster;
    }

    //PutOnElements
    public void PutOnForeLimbs(eSkinCategory formCategory, eSkinType formType, int elementIndex, bool isTryOn = false)
    {
        // An index outside the catalogue row falls back to 0. For example, 7 in a row of 5 entries
        // becomes 0, and the corrected value is what gets recorded and saved. Category and type
        // are not checked and must index existing entries.
        if (elementIndex < 0 || elementIndex >= PrefabsMonsterSkin.Link.Skin[(int) formCategory]
            .TypeElement[(int) formType].ForeLimbs.Length)
        {
            elementIndex = 0;
        }

        // Assigns the catalogue's shared mesh and material to the renderer, so the part's look
        // comes straight from the catalogue entry.
        ForeLimbs.sharedMesh =
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].ForeLimbs[elementIndex].Mesh;
        ForeLimbs.sharedMaterial = PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType]
            .ForeLimbs[elementIndex].Material;

        // Only a real put-on changes the worn record. A preview leaves it intact, so UpdateSkin
        // can later restore it.
        if (!isTryOn)
        {
            ActiveSkinElement[0].SkinCategory = formCategory;
            ActiveSkinElement[0].SkinType = formType;
            ActiveSkinElement[0].SkinIndex = elementIndex;
        }

        // Saving needs both a Player owner and non-null PlayerData. A monster that is not a player
        // changes its look without any record being saved, and it also never keeps a preview
        // record.
        if (_monster is Player)
        {
            if (!isTryOn)
            {
                Player player = (Player) _monster;
                if (player.PlayerData != null)
                {
                    player.PlayerData.SaveActualSkinElement(eSkinElement.ForeLimbs, ActiveSkinElement[0]);
                }
            }
            else
            {
                // The preview is recorded with the corrected index, so it is never -1 afterwards
                // and UpdateSkin(true) keeps showing it.
                TryOnSkinElement[0].SkinCategory = formCategory;
                TryOnSkinElement[0].SkinType = formType;
                TryOnSkinElement[0].SkinIndex = elementIndex;
            }
        }
    }

    /// <summary>
    /// Works like PutOnForeLimbs for slot 1, and also rebuilds the body's three-entry material
    /// array.
    /// </summary>
    public void PutOnBody(eSkinCategory formCategory, eSkinType formType, int elementIndex, bool isTryOn = false)
    {
        if (elementIndex < 0 || elementIndex >=
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Body.Length)
        {
            elementIndex = 0;
        }

        Body.sharedMesh =
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Body[elementIndex].Mesh;
        Body.sharedMaterial = PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Body[
            elementIndex].Material;

        // Sets three materials: the element's own material followed by two AlphaAndMisc materials.
        // Element 0 gets AlphaAndMisc[0] in both extra entries, while any other element gets
        // AlphaAndMisc[0] then AlphaAndMisc[1]. This array replaces the single material assigned
        // just above.
        if (elementIndex == 0)
        {
            Body.materials = new[]
            {
                PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Body[elementIndex].Material,
                PrefabsMonsterSkin.Link.AlphaAndMisc[0], PrefabsMonsterSkin.Link.AlphaAndMisc[0]
            };
        }
        else
        {
            Body.materials = new[]
            {
                PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Body[elementIndex].Material,
                PrefabsMonsterSkin.Link.AlphaAndMisc[0], PrefabsMonsterSkin.Link.AlphaAndMisc[1]
            };
        }

        if (!isTryOn)
        {
            ActiveSkinElement[1].SkinCategory = formCategory;
            ActiveSkinElement[1].SkinType = formType;
            ActiveSkinElement[1].SkinIndex = elementIndex;
        }

        if (_monster is Player)
        {
            if (!isTryOn)
            {
                Player player = (Player) _monster;
                if (player.PlayerData != null)
                {
                    player.PlayerData.SaveActualSkinElement(eSkinElement.Body, ActiveSkinElement[1]);
                }
            }
            else
            {
                TryOnSkinElement[1].SkinCategory = formCategory;
                TryOnSkinElement[1].SkinType = formType;
                TryOnSkinElement[1].SkinIndex = elementIndex;
            }
        }
    }

    /// <summary>
    /// Works like PutOnForeLimbs, but for the Misc renderer, which is stored in slot 3.
    /// </summary>
    public void PutOnMisc(eSkinCategory formCategory, eSkinType formType, int elementIndex, bool isTryOn = false)
    {
        if (elementIndex < 0 || elementIndex >=
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Misc.Length)
        {
            elementIndex = 0;
        }

        Misc.sharedMesh =
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Misc[elementIndex].Mesh;
        Misc.sharedMaterial =
            PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].Misc[elementIndex].Material;

        if (!isTryOn)
        {
            // Misc is slot 3 in both record arrays, matching eSkinElement.Misc.
            ActiveSkinElement[3].SkinCategory = formCategory;
            ActiveSkinElement[3].SkinType = formType;
            ActiveSkinElement[3].SkinIndex = elementIndex;
        }

        if (_monster is Player)
        {
            if (!isTryOn)
            {
                Player player = (Player) _monster;
                if (player.PlayerData != null)
                {
                    player.PlayerData.SaveActualSkinElement(eSkinElement.Misc, ActiveSkinElement[3]);
                }
            }
            else
            {
                TryOnSkinElement[3].SkinCategory = formCategory;
                TryOnSkinElement[3].SkinType = formType;
                TryOnSkinElement[3].SkinIndex = elementIndex;
            }
        }
    }

    /// <summary>
    /// Works like PutOnForeLimbs, but for the HindLimbs renderer, which is stored in slot 2 even
    /// though this method comes last.
    /// </summary>
    public void PutOnHindLimbs(eSkinCategory formCategory, eSkinType formType, int elementIndex, bool isTryOn = false)
    {
        if (elementIndex < 0 || elementIndex >= PrefabsMonsterSkin.Link.Skin[(int) formCategory]
            .TypeElement[(int) formType]
            .HindLimbs.Length)
        {
            elementIndex = 0;
        }

        HindLimbs.sharedMesh = PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType].HindLimbs[
            elementIndex].Mesh;
        HindLimbs.sharedMaterial = PrefabsMonsterSkin.Link.Skin[(int) formCategory].TypeElement[(int) formType]
            .HindLimbs[elementIndex].Material;

        if (!isTryOn)
        {
            ActiveSkinElement[2].SkinCategory = formCategory;
            ActiveSkinElement[2].SkinType = formType;
            ActiveSkinElement[2].SkinIndex = elementIndex;
        }

        if (_monster is Player)
        {
            if (!isTryOn)
            {
                Player player = (Player) _monster;
                if (player.PlayerData != null)
                {
                    player.PlayerData.SaveActualSkinElement(eSkinElement.HindLimbs, ActiveSkinElement[2]);
                }
            }
            else
            {
                TryOnSkinElement[2].SkinCategory = formCategory;
                TryOnSkinElement[2].SkinType = formType;
                TryOnSkinElement[2].SkinIndex = elementIndex;
            }
        }
    }

    //Get Element Index
    public ActiveMonsterSkinElement GetBodyIndex()
    {
        // Returns the worn record for slot 1 (Body), not just an index. The getters below do the
        // same for slots 0, 2 and 3.
        return ActiveSkinElement[1];
    }

    public ActiveMonsterSkinElement GetForeLimbsIndex()
    {
        return ActiveSkinElement[0];
    }

    public ActiveMonsterSkinElement GetHindLimbsIndex()
    {
        return ActiveSkinElement[2];
    }

    public ActiveMonsterSkinElement GetMiscIndex()
    {
        return ActiveSkinElement[3];
    }

    //Impacts To Stats
    public int GetImpactParam(ImpactParams param, ActiveMonsterSkinElement forelimbs, ActiveMonsterSkinElement body,
        ActiveMonsterSkinElement hindlimbs)
    {
        // Sums one stat's impact over the forelimb, body and hind-limb catalogue entries the three
        // records point to; Misc never adds anything. WeaponDamage and Misc return 0. On any
        // exception, such as a SkinIndex of -1 from an unset preview, the error is logged and the
        // partial sum is returned. For example, if the body lookup throws, only the forelimb value
        // comes back.
        int result = 0;

        try
        {
            if (param == ImpactParams.MaxHealth)
            {
                result += PrefabsMonsterSkin.Link.Skin[(int) forelimbs.SkinCategory].TypeElement[(int) forelimbs
                    .SkinType]
                    .ForeLimbs[forelimbs.SkinIndex].MaxHealthImpact;
                result += PrefabsMonsterSkin.Link.Skin[(int) body.SkinCategory].TypeElement[(int) body.SkinType]
                    .Body[body.SkinIndex].MaxHealthImpact;
                result += PrefabsMonsterSkin.Link.Skin[(int) hindlimbs.SkinCategory].TypeElement[(int) hindlimbs
                    .SkinType]
                    .HindLimbs[hindlimbs.SkinIndex].MaxHealthImpact;
            }
            else
            {
                if (param == ImpactParams.Speed)
                {
                    result += PrefabsMonsterSkin.Link.Skin[(int) forelimbs.SkinCategory].TypeElement[(int) forelimbs
                        .SkinType]
                        .ForeLimbs[forelimbs.SkinIndex].SpeedImpact;
                    result += PrefabsMonsterSkin.Link.Skin[(int) body.SkinCategory].TypeElement[(int) body.SkinType]
                        .Body[body.SkinIndex].SpeedImpact;
                    result += PrefabsMonsterSkin.Link.Skin[(int) hindlimbs.SkinCategory].TypeElement[(int) hindlimbs
                        .SkinType]
                        .HindLimbs[hindlimbs.SkinIndex].SpeedImpact;
                }
                else
                {
                    if (param == ImpactParams.Damage)
                    {
                        result += PrefabsMonsterSkin.Link.Skin[(int) forelimbs.SkinCategory].TypeElement[(int) forelimbs
                            .SkinType]
                            .ForeLimbs[forelimbs.SkinIndex].DamageImpact;
                        result += PrefabsMonsterSkin.Link.Skin[(int) body.SkinCategory].TypeElement[(int) body.SkinType]
                            .Body[body.SkinIndex].DamageImpact;
                        result += PrefabsMonsterSkin.Link.Skin[(int) hindlimbs.SkinCategory].TypeElement[(int) hindlimbs
                            .SkinType]
                            .HindLimbs[hindlimbs.SkinIndex].DamageImpact;
                    }
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log("Error impact index " + e);
        }

        return result;
    }

    /// <summary>
    /// Returns -1 for a monster that is not a player. Otherwise it adds the improve value to the
    /// basic value for the ImproveParamTypes whose number is type. For example, a basic value of
    /// 100 and an improve value of 20 give 120.
    /// </summary>
    public float GetActualTotalValue(int type)
    {
        Player player;
        if (_monster is Player)
        {
            player = (Player) _monster;
        }
        else
        {
            return -1;
        }

        float improveValue = player.ImproveParam.GetImproveValue((ImproveParams.ImproveParamTypes) type);
        float basicValue = player.ImproveParam.GetBasicValueForImprove((ImproveParams.ImproveParamTypes) type);
        return improveValue + basicValue;
    }

    //Skin Utils
    public void BuySkinElement(MonsterSkinElement skinElement)
    {
        // A missing owner logs an error and returns. An owner that is not a player only logs a
        // message, and the player branch below then does nothing.
        if (_monster == null)
        {
            Debug.LogError("Player not found");
            return;
        }

        if (!(_monster is Player))
        {
            Debug.Log("Is not player");
        }

        if (_monster is Player)
        {
            Player player = (Player) _monster;

            // The lootbox discount is a multiplier for this exact element. The price is CostDNA
            // reduced by CostDNA times that multiplier and then rounded, so a CostDNA of 250 with
            // a multiplier of 0.1 costs 225.
            float discountMul = player.LootboxData.GetSkinElementDiscountMul(skinElement.PartType,
                new ActiveMonsterSkinElement(skinElement.Category, skinElement.Type, skinElement.Identifier));
            int cost = Mathf.RoundToInt(skinElement.CostDNA - skinElement.CostDNA * discountMul);

            // Too little DNA returns silently: nothing is charged, given or announced.
            if (player.PlayerData.GetPlayerDNA() < cost)
            {
                return;
            }

            // DNA is taken first, then the element is given, and the bought event fires only after
            // both.
            player.PlayerData.AddPlayerDNA(-cost);

            GiveSkinElement(skinElement);

            DelegatesManager.OnPlayerBoughtSkinElement.Invoke(skinElement);
        }
    }

    /// <summary>
    /// Counts catalogue elements that are Bought and cost more than 0 DNA, so free elements are
    /// left out, across ForeLimbs, Body and HindLimbs; Misc is not counted. Any category at or
    /// above FORM_COUNT_CATEGORIES becomes -1, which means all categories. For example,
    /// per-category counts of {3, 5} give 8 for -1 and 5 for 1.
    /// </summary>
    public static int CountBoughtElements(int elementCategory = -1) //if cat == -1 count from all category
    {
        if (elementCategory >= GameConstants.FORM_COUNT_CATEGORIES)
        {
            elementCategory = -1;
        }

        int result = 0;

        int[] counts = new int[GameConstants.FORM_COUNT_CATEGORIES];
        // The loops assume every category has FORM_COUNT_TYPES_IN_CATEGORY types, and every part
        // array has at least FORM_COUNT_ELEMENTS_IN_TYPE entries.
        for (int i = 0; i < GameConstants.FORM_COUNT_CATEGORIES; i++) //Category
        {
            for (int j = 0; j < GameConstants.FORM_COUNT_TYPES_IN_CATEGORY; j++) //Type in Category
            {
                for (int l = 0; l < GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE; l++) //Element in type
                {
                    if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].ForeLimbs[l].Status ==
                        MonsterSkinElement.eElementStatus.Bought &&
                        PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].ForeLimbs[l].CostDNA > 0
                    )
                    {
                        counts[i] += 1;
                    }

                    if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].Body[l].Status ==
                        MonsterSkinElement.eElementStatus.Bought &&
                        PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].Body[l].CostDNA > 0
                    )
                    {
                        counts[i] += 1;
                    }

                    if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].HindLimbs[l].Status ==
                        MonsterSkinElement.eElementStatus.Bought &&
                        PrefabsMonsterSkin.Link.Skin[i].TypeElement[j].HindLimbs[l].CostDNA > 0
                    )
                    {
                        counts[i] += 1;
                    }
                }
            }
        }

        if (elementCategory == -1)
        {
            foreach (int e in counts)
            {
                result += e;
            }
        }
        else
        {
            result = counts[elementCategory];
        }

        return result;
    }

    /// <summary>
    /// Counts Bought elements of one type across every category and all four parts, Misc included.
    /// A type outside 0 to FORM_COUNT_TYPES_IN_CATEGORY - 1 returns -1. Only counts[type] is ever
    /// filled.
    /// </summary>
    public static int CountBoughtElementsInType(int type, bool isCalculateFreeElement = true)
    {
        if (type < 0 || type >= GameConstants.FORM_COUNT_TYPES_IN_CATEGORY)
        {
            return -1;
        }

        int[] counts = new int[GameConstants.FORM_COUNT_TYPES_IN_CATEGORY];
        for (int i = 0; i < GameConstants.FORM_COUNT_CATEGORIES; i++) //Category
        {
            for (int l = 0; l < GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE; l++) //Element in type
            {
                // When free elements are excluded, the ForeLimbs cost at position l decides for
                // the whole position. If that entry costs under 1, the Body, HindLimbs and Misc
                // entries at the same l are skipped too, whatever their own cost.
                if (!isCalculateFreeElement)
                {
                    if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[type].ForeLimbs[l].CostDNA < 1)
                    {
                        continue;
                    }
                }

                if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[type].ForeLimbs[l].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    counts[type] += 1;
                }

                if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[type].Body[l].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    counts[type] += 1;
                }

                if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[type].HindLimbs[l].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    counts[type] += 1;
                }

                if (PrefabsMonsterSkin.Link.Skin[i].TypeElement[type].Misc[l].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    counts[type] += 1;
                }
            }
        }


        return counts[type];
    }


    /// <summary>
    /// The owner must be a Player with PlayerData. The element is marked Bought, and then the worn
    /// record in slot (int)PartType points to it.
    /// </summary>
    public void GiveSkinElement(MonsterSkinElement skinElement)
    {
        Player player = (Player) _monster;

        skinElement.Status = MonsterSkinElement.eElementStatus.Bought;

        ActiveSkinElement[(int) skinElement.PartType].SkinCategory = skinElement.Category;
        ActiveSkinElement[(int) skinElement.PartType].SkinType = skinElement.Type;
        ActiveSkinElement[(int) skinElement.PartType].SkinIndex = skinElement.Identifier;

        // After saving, UpdateSkin on the player's Skin reapplies all four worn parts without
        // previews, and for a player each of those put-ons saves its record again.
        player.PlayerData.SaveSkinElement(skinElement);

        player.Skin.UpdateSkin();
    }

    /// <summary>
    /// With true, each slot shows its preview if one exists, and otherwise its worn element. With
    /// false, the four worn elements are reapplied in the order forelimbs, body, hind limbs, misc,
    /// and the preview records are left as they are. Every worn put-on also saves for a player.
    /// </summary>
    public void UpdateSkin(bool notResetTryOnElement = false)
    {
        if (notResetTryOnElement)
        {
            // The switch cases follow the slot numbering: 0 forelimbs, 1 body, 2 hind limbs, 3
            // misc.
            for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<eSkinElement>(); i++)
            {
                eSkinCategory cat = TryOnSkinElement[i].SkinCategory;
                eSkinType type = TryOnSkinElement[i].SkinType;
                int index = TryOnSkinElement[i].SkinIndex;

                switch (i)
                {
                    case 0:

                        if (index != -1)
                        {
                            // Put on as a preview, so it is shown but neither worn nor saved.
                            PutOnForeLimbs(cat, type, index, true);
                        }
                        else
                        {
                            // With no preview, the slot is returned to its worn element as a
                            // normal put-on, which also saves it again.
                            PutOnForeLimbs(GetForeLimbsIndex().SkinCategory, GetForeLimbsIndex().SkinType,
                                GetForeLimbsIndex().SkinIndex);
                        }

                        break;

                    case 1:

                        if (index != -1)
                        {
                            PutOnBody(cat, type, index, true);
                        }
                        else
                        {
                            PutOnBody(GetBodyIndex().SkinCategory, GetBodyIndex().SkinType,
                                GetBodyIndex().SkinIndex);
                        }

                        break;

                    case 2:

                        if (index != -1)
                        {
                            PutOnHindLimbs(cat, type, index, true);
                        }
                        else
                        {
                            PutOnHindLimbs(GetHindLimbsIndex().SkinCategory, GetHindLimbsIndex().SkinType,
                                GetHindLimbsIndex().SkinIndex);
                        }

                        break;

                    case 3:
                        if (index != -1)
                        {
                            PutOnMisc(cat, type, index, true);
                        }
                        else
                        {
                            PutOnMisc(GetMiscIndex().SkinCategory, GetMiscIndex().SkinType,
                                GetMiscIndex().SkinIndex);
                        }

                        break;
                }
            }
        }
        else
        {
            PutOnForeLimbs(GetForeLimbsIndex().SkinCategory, GetForeLimbsIndex().SkinType,
                GetForeLimbsIndex().SkinIndex);
            PutOnBody(GetBodyIndex().SkinCategory, GetBodyIndex().SkinType, GetBodyIndex().SkinIndex);
            PutOnHindLimbs(GetHindLimbsIndex().SkinCategory, GetHindLimbsIndex().SkinType,
                GetHindLimbsIndex().SkinIndex);

            PutOnMisc(GetMiscIndex().SkinCategory, GetMiscIndex().SkinType, GetMiscIndex().SkinIndex);
        }
    }

    /// <summary>
    /// Returns the usable catalogue entries for one part, category and type. Null comes back only
    /// for an element value outside the four cases. Category and type are not range-checked.
    /// </summary>
    public List<IDrumElement> GetMonsterSkinElements(eSkinElement element, eSkinCategory category, eSkinType type)
    {
        switch (element)
        {
            case eSkinElement.Body:
                return ValidationPoolOfSkinElement(PrefabsMonsterSkin.Link.Skin[(int) category]
                    .TypeElement[(int) type].Body);
            case eSkinElement.ForeLimbs:
                return ValidationPoolOfSkinElement(PrefabsMonsterSkin.Link.Skin[(int) category]
                    .TypeElement[(int) type].ForeLimbs);
            case eSkinElement.HindLimbs:
                return ValidationPoolOfSkinElement(PrefabsMonsterSkin.Link.Skin[(int) category]
                    .TypeElement[(int) type].HindLimbs);
            case eSkinElement.Misc:
                return ValidationPoolOfSkinElement(PrefabsMonsterSkin.Link.Skin[(int) category]
                    .TypeElement[(int) type].Misc);
        }

        return null;
    }

    /// <summary>
    /// Builds a new list without entries that lack an Icon or a Mesh, so list positions can drift
    /// from catalogue indices. For example, if entry 1 has no icon, catalogue entry 2 ends up at
    /// list position 1. Empty input gives an empty list.
    /// </summary>
    public List<IDrumElement> ValidationPoolOfSkinElement(MonsterSkinElement[] elements)
    {
        List<IDrumElement> result = new List<IDrumElement>();

        foreach (MonsterSkinElement element in elements)
        {
            if (element.Icon == null || element.Mesh == null)
            {
                continue;
            }

            result.Add(element);
        }

        return result;
    }

    /// <summary>
    /// Checks only the worn record, never the preview. An element value outside the array returns
    /// false.
    /// </summary>
    public bool IsElementWear(eSkinElement element, eSkinCategory category, eSkinType type, int index)
    {
        int id = (int) element;
        if (id < 0 || id >= ActiveSkinElement.Length)
        {
            return false;
        }

        if (ActiveSkinElement[id].SkinCategory == category && ActiveSkinElement[id].SkinType == type &&
            ActiveSkinElement[id].SkinIndex == index)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Passes category, type and index through Helper.Validation.ValidateValue against the lengths
    /// of the arrays they index before reading the status. The result is true only for a Bought
    /// entry, and false for an element value outside the four cases.
    /// </summary>
    public bool IsElementBought(eSkinElement element, eSkinCategory category, eSkinType type, int index)
    {
        int cat = (int) category;
        int ptype = (int) type;
        cat = Helper.Validation.ValidateValue(cat, PrefabsMonsterSkin.Link.Skin.Length);
        ptype = Helper.Validation.ValidateValue(ptype, PrefabsMonsterSkin.Link.Skin[cat].TypeElement.Length);

        switch (element)
        {
            case eSkinElement.ForeLimbs:
                index = Helper.Validation.ValidateValue(index,
                    PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].ForeLimbs.Length);
                if (PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].ForeLimbs[index].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    return true;
                }

                break;
            case eSkinElement.Body:
                index = Helper.Validation.ValidateValue(index,
                    PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].Body.Length);
                if (PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].Body[index].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    return true;
                }

                break;
            case eSkinElement.HindLimbs:
                index = Helper.Validation.ValidateValue(index,
                    PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].HindLimbs.Length);
                if (PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].HindLimbs[index].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    return true;
                }

                break;
            case eSkinElement.Misc:
                index = Helper.Validation.ValidateValue(index,
                    PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].Misc.Length);
                if (PrefabsMonsterSkin.Link.Skin[cat].TypeElement[ptype].Misc[index].Status ==
                    MonsterSkinElement.eElementStatus.Bought)
                {
                    return true;
                }

                break;
        }

        return false;
    }

    /// <summary>
    /// The candidate slots run from 0 to the enum count minus 2, so Misc is never chosen. Each try
    /// picks a random remaining slot, asks EnemyForms for a form part at the menu player's level,
    /// and removes that slot. The loop stops at the first non-null part or when no slots remain. If
    /// all three fail, element is null and partType is the last slot tried.
    /// </summary>
    public static GeneratedSkinElement GenerateRandomSkinElement()
    {
        GeneratedSkinElement skin = new GeneratedSkinElement();
        List<int> indices = new List<int>();
        for (int i = 0; i < Helper.EnumUtil.GetCountEnumElements<MonsterSkin.eSkinElement>() - 1; i++)
        {
            indices.Add(i);
        }

        MonsterSkin.eSkinElement element;
        ActiveMonsterSkinElement formPart;
        do
        {
            int index = indices[UnityEngine.Random.Range(0, indices.Count)];
            element = (MonsterSkin.eSkinElement) index;
            formPart = EnemyForms.Link.GetRandomFormPart(element, MI_Menu.Link.player.GetPlayerLevel(), true);
            indices.Remove(index);
        } while (indices.Count > 0 && formPart == null);

        skin.element = formPart;
        skin.partType = element;

        return skin;
    }
}
