using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Store texts and drums. Skin tabs: drum i shows category i / types and type i % types of the
/// tab's body part; the all-skins tab holds one page of drums per MI_MenuStore.eSubSkinTab, in that
/// order. Weapons: drum i shows WeaponsManager.eType i. Abilities: drum 0. Stat texts are indexed by
/// (int)ImproveParams.ImproveParamTypes.
/// </summary>
public class MI_StoreUI : MonoBehaviour
{
    public PanelDrums[] PanelDrums;                 //по одной панели на MI_MenuStore.eDrumTab, в том же порядке

    public Sprite sprActiveButton;                  //спрайт кнопки открытой вкладки
    public Sprite sprActiveInButton;                //спрайт кнопки закрытой вкладки

    public Text[] txtParams;                        //итоговые параметры монстра
    public Text[] txtParamsImpact;                  //на сколько изменит параметры выбранный элемент
    public Text txtButton;                          //PLAY / USE / BUY
    public Text txtAbilityDescription;
    public string[] AbilitiesDescription;           //описания умений по порядку Abilities.eType
    public Text txtLVLPointsCost;                   //цена выбранного элемента в LVL очках

    /// <summary>
    /// This is resolved through MI_Menu on every access, so it always follows the store's current
    /// player.
    /// </summary>
    private Player player { get { return MI_Menu.Link.Store.Player; } }

    void OnEnable()
    {
        // The handler is paired with OnDisable, so a hidden store gets no updates and the static
        // delegate does not keep holding it.
        GameInterfaceDelegates.OnImproveParamsUpdate += OnImproveParamsUpdate;
    }

    void OnDisable()
    {
        GameInterfaceDelegates.OnImproveParamsUpdate -= OnImproveParamsUpdate;
    }

    // Прокачка параметра: итоговые параметры обновляются сразу
    private void OnImproveParamsUpdate(ImproveParams.ImproveParamTypes type)
    {
        // The type is ignored, and every stat text is redrawn.
        UpdateAllTextSkinParams();
    }

    #region Drums
    public void FillDrums(MI_MenuStore.eDrumTab tab)
    {
        // PanelDrums is indexed by (int)tab, so it needs one panel per eDrumTab in enum order.
        StoreDrum[] drums = PanelDrums[(int)tab].Drum;

        switch (tab)
        {
            case MI_MenuStore.eDrumTab.AllSkinElements:
                {
                    // Integer division: 12 drums and 4 sub-tabs give 3 per page, and page 2 fills
                    // drums 6–8. The sub-tab is then cast to eSkinElement, so both enums must list
                    // parts in the same order.
                    int perPage = drums.Length / Helper.EnumUtil.GetCountEnumElements<MI_MenuStore.eSubSkinTab>();
                    int page = (int)MI_Menu.Link.Store.ActualSubSkinTab;
                    FillSkinDrums(drums, page * perPage, perPage, (MonsterSkin.eSkinElement)page);
                    break;
                }
            case MI_MenuStore.eDrumTab.Hats:
                FillSkinDrums(drums, 0, drums.Length, MonsterSkin.eSkinElement.ForeLimbs);
                break;
            case MI_MenuStore.eDrumTab.Bodies:
                FillSkinDrums(drums, 0, drums.Length, MonsterSkin.eSkinElement.Body);
                break;
            case MI_MenuStore.eDrumTab.Clothes:
                FillSkinDrums(drums, 0, drums.Length, MonsterSkin.eSkinElement.HindLimbs);
                break;
            case MI_MenuStore.eDrumTab.Misc:
                FillSkinDrums(drums, 0, drums.Length, MonsterSkin.eSkinElement.Misc);
                break;
            case MI_MenuStore.eDrumTab.Weapons:
                // The loop stops at the smaller of the drum count and the gun count. Drums past
                // that point keep their old contents.
                for (int i = 0; i < drums.Length && i < Weapons.WeaponsManager.Link.Guns.Count; i++)
                {
                    FillDrum(drums[i], Weapons.WeaponsManager.Link.GetWeapons(i));
                }
                break;
            case MI_MenuStore.eDrumTab.Abilities:
                // Only drum 0 is filled, and it gets its own list rather than the pool.
                FillDrum(drums[0], new List<IDrumElement>(PrefabsAbilities.Link.PoolAbilitiesData));
                break;
            // Satellites: спутники не элементы барабана (нет каталога IDrumElement) - барабаны не заполняются
        }
    }

    private void FillSkinDrums(StoreDrum[] drums, int firstDrum, int count, MonsterSkin.eSkinElement part)
    {
        int categories = PrefabsMonsterSkin.Link.Skin.Length;
        // The type count comes from category 0, so every category must have the same number of
        // types.
        int types = PrefabsMonsterSkin.Link.Skin[0].TypeElement.Length;

        // With 3 types and 2 categories, drums 0–5 are filled and drum 4 shows category 1, type 1.
        // The second condition stops before a category that does not exist.
        for (int i = 0; i < count && i / types < categories; i++)
        {
            FillDrum(drums[firstDrum + i], player.Skin.GetMonsterSkinElements(part,
                (MonsterSkin.eSkinCategory)(i / types), (MonsterSkin.eSkinType)(i % types)));
        }
    }

    // The selection stays where it was (kept inside the new list), then the drum redraws
    private void FillDrum(StoreDrum drum, List<IDrumElement> elements)
    {
        // The new data and count are set before clamping, so the kept selection is checked against
        // the new list. For example, selection 7 with 5 elements becomes 4, and an empty list
        // gives 0.
        drum.dataElement = elements;
        drum.MaximumDrumElement = elements.Count;
        drum.SetActualSelectElement(Mathf.Clamp(drum.GetActualSelectElement(), 0, Mathf.Max(elements.Count - 1, 0)));

        // Sprites are applied only after the selection is settled.
        drum.AcceptDrumSprites(drum.GetActualSelectElement());
        for (int i = 0; i < elements.Count; i++)
        {
            drum.UpdateElementData(i);
        }
        drum.SetColorAdditionalCells();
    }
    #endregion

    #region Texts
    public void UpdateAllTextSkinParams()
    {
        for (int i = 0; i < txtParams.Length; i++)
        {
            if (txtParams[i] != null)
                txtParams[i].text = Math.Round(player.Skin.GetActualTotalValue(i), 1).ToString();
        }
    }

    public void ResetSkinParamsImpactText()
    {
        foreach (Text text in txtParamsImpact)
        {
            if (text != null)
                text.text = string.Empty;
        }

        txtLVLPointsCost.gameObject.SetActive(false);
    }

    public void SetButtonText(string text)
    {
        txtButton.text = text;
    }

    public void AcceptTextAbilityDescription(StoreDrum drum)
    {
        int ability = drum.GetActualSelectElement();
        // The selected index is used directly as the ability index. Indexes past the description
        // list show empty text.
        txtAbilityDescription.text = ability < AbilitiesDescription.Length ? AbilitiesDescription[ability] : string.Empty;
    }

    /// <summary>
    /// For a weapon: the stats with the worn parts and this weapon instead of the chosen one, and
    /// its damage against the chosen weapon's. Also shows the element's LVL point price.
    /// </summary>
    public void AcceptTextSkinAndWeaponsParamsImpact(StoreDrum drum)
    {
        int cost = drum.GetLVLPointsCostActualSelectedElement();
        txtLVLPointsCost.text = cost.ToString();
        // The price is written either way but shown only when it is above zero.
        txtLVLPointsCost.gameObject.SetActive(cost > 0);

        // For non-weapon elements the cast gives null, so only the price is shown for them.
        Weapons.WeaponType weapon = drum.dataElement[drum.GetActualSelectElement()] as Weapons.WeaponType;
        if (weapon == null)
            return;

        MonsterSkin skin = player.Skin;
        // ImpactParams values up to Speed are cast to ImproveParamTypes, so both enums must share
        // that leading order.
        for (int i = 0; i <= (int)MonsterSkin.ImpactParams.Speed; i++)
        {
            // The stats are the worn fore limbs, body and hind limbs plus this weapon's
            // contribution.
            int newParams = skin.GetImpactParam((MonsterSkin.ImpactParams)i, skin.GetForeLimbsIndex(), skin.GetBodyIndex(), skin.GetHindLimbsIndex())
                + player.Weapon.GetImpactParam((MonsterSkin.ImpactParams)i, (int)weapon.Type, weapon.ViewID);
            SetImpactText(i, MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)i, newParams));
        }

        SetImpactText((int)ImproveParams.ImproveParamTypes.WeaponDamage,
            GetWeaponDamage(weapon) - GetWeaponDamage(player.WeaponData.GetSelectedWeapon()));
    }

    // For a skin part: the stats with this part instead of the worn one (misc changes no stat)
    public void AcceptTextSkinParamsImpact(StoreDrum drum)
    {
        MonsterSkinElement element = drum.dataElement[drum.GetActualSelectElement()] as MonsterSkinElement;
        if (element == null)
            return;

        int[] impacts = MI_Menu.Link.Store.GetSkinElementImpacts(element);
        for (int i = 0; i <= (int)MonsterSkin.ImpactParams.Speed; i++)
        {
            // With no impacts, 0 is passed, which clears the text.
            SetImpactText(i, impacts == null ? 0 : MI_Menu.Link.Store.GetSkinElementDifferenceParams((ImproveParams.ImproveParamTypes)i, impacts[i]));
        }
    }

    public void FormatSkinParamsImpactText(ref Text text, float value)
    {
        // Math.Round rounds halves to even, so 1.25 shows "+1.2". 0.04 rounds to 0 and clears the
        // text. Negatives get their minus sign from ToString.
        double rounded = Math.Round(value, 1);

        if (rounded > 0)
            text.text = "+" + rounded;
        else if (rounded < 0)
            text.text = rounded.ToString();
        else
            text.text = string.Empty;
    }

    private void SetImpactText(int param, float value)
    {
        // Parameters without a text are skipped without notice.
        if (param < txtParamsImpact.Length && txtParamsImpact[param] != null)
            FormatSkinParamsImpactText(ref txtParamsImpact[param], value);
    }

    // Урон оружия с учётом прокачки (GetImproveValue отдаёт только прибавку к базовому урону)
    private float GetWeaponDamage(Weapons.WeaponType weapon)
    {
        // Guns is indexed by (int)Type and Params by ViewID, so both must exist for every weapon
        // shown.
        float damage = Weapons.WeaponsManager.Link.Guns[(int)weapon.Type].Params[weapon.ViewID].Damage;
        return damage + player.ImproveParam.GetImproveValue(ImproveParams.ImproveParamTypes.WeaponDamage, damage);
    }
    #endregion
}
