/*
 * Keeps a per-monster count of upgrade points for each ImproveParamTypes value and turns those
 * points into stat gains. AddImproveParam goes through SetImproveParam, which writes the count,
 * fires OnImproveParamsUpdate with the changed type and, for a Player, saves the points.
 * GetBasicValueForImprove returns a bare base stat, read from remote settings or from the equipped
 * weapon's params. GetImproveValue combines that base with skin and weapon impact and with the
 * points, and returns the gain above the base.
 */
using System.Collections.Generic;
using UnityEngine;
using Weapons;

public class ImproveParams {
    /// <summary>
    /// Owner of these points, set once in the constructor. It supplies Skin and Weapon, and the
    /// Player check decides whether points are saved.
    /// </summary>
    private Monster monster;

    public int ImproveParamCost = 1; //amount of bones that is needed to improve specific parameter;

    public static float ImproveParamSpeedCoef = 1.03f;
    public static float ImproveParamHealthCoef = 1.05f;
    public static float ImproveParamDamageCoef = 1.05f;

    internal float AbilityCoef;

    /// <summary>
    /// Keyed by every enum value once the constructor has run, so GetImproveParam's indexer read
    /// always finds a key.
    /// </summary>
    internal Dictionary<ImproveParamTypes, int> ImproveParam; // store selected points of all params

    public enum ImproveParamTypes {
        Damage, //to improve character damage
        MaxHealth, //to improve character maximum Health amount
        Speed, //to improve character movement speed
        /// <summary>
        /// Misc has no case in either switch, so GetBasicValueForImprove returns 0 for it.
        /// </summary>
        Misc,
        WeaponDamage
    }

    public ImproveParams(Monster monster) {
        this.monster = monster;
        ImproveParam = new Dictionary<ImproveParamTypes, int>();
        // Seeds each enum value with 0 points, so reads work before any point is spent.
        foreach (ImproveParamTypes p in System.Enum.GetValues(typeof(ImproveParamTypes))) {
            ImproveParam.Add(p, 0);
        }
    }

    public void AddImproveParam(ImproveParamTypes type, int value) {
        // A read-modify-write with no clamp, so a negative value takes points away.
        SetImproveParam(type, GetImproveParam(type) + value);
    }

    public void SetImproveParam(ImproveParamTypes type, int value) {
        ImproveParam[type] = value;
        // Listeners hear about the change before the player save runs.
        if (GameInterfaceDelegates.OnImproveParamsUpdate != null) GameInterfaceDelegates.OnImproveParamsUpdate(type);
        // Only a Player persists its points; other monsters keep them in memory only.
        if (monster is Player) {
            Player player = (Player) monster;
            player.PlayerData.SavePlayerImproveParams();
        }
    }

    public int GetImproveParam(ImproveParamTypes type) {
        return ImproveParam[type];
    }

    /// <summary>
    /// Returns the base alone, without points, skin or weapon impact. For WeaponDamage it uses the
    /// monster's equipped weapon, not the Player's selection.
    /// </summary>
    public float GetBasicValueForImprove(ImproveParamTypes type) {
        float basicValue = 0f;
        switch (type) {
            case ImproveParamTypes.Damage:
                basicValue = RemoteSettingsMonster.Link.GetBasicDamage(); //base Damage amount
                break;

            case ImproveParamTypes.Speed:
                basicValue = RemoteSettingsMonster.Link.GetBasicSpeed(); //base Speed amount
                break;

            case ImproveParamTypes.MaxHealth:
                basicValue = RemoteSettingsMonster.Link.GetBasicMaxHealth(); //base MaxHealth amount
                break;

            case ImproveParamTypes.WeaponDamage:
                // With no weapon there is no weapon damage, so the base is 0.
                if (monster.Weapon == null) {
                    return 0f;
                }

                WeaponsManager.eType gunType = monster.Weapon.GetWeaponType();
                int viewID = monster.Weapon.GetWeaponViewID();
                basicValue = WeaponsManager.Link.Guns[(int) gunType].Params[viewID].Damage;
                break;
        }

        return basicValue;
    }

    /// <summary>
    /// A skinParams of -999 means the skin and weapon impact is computed here. addToImproveParam
    /// previews extra points without storing them.
    /// </summary>
    public float GetImproveValue(ImproveParamTypes type, float skinParams = -999f, int addToImproveParam = 0) {
        float improveValue = 0f;
        float basicValue = 100f;
        float skinValue = skinParams;
        float formulaCoef = 1f;
        float normalCoef = 1f;
        switch (type) {
            case ImproveParamTypes.Damage:
                basicValue = RemoteSettingsMonster.Link.GetBasicDamage(); //base Damage amount
                formulaCoef = RemoteSettingsMonster.Link.GetDamageFormulaCoef();
                normalCoef = RemoteSettingsMonster.Link.GetDamageNormalizedCoef();
                if (skinValue == -999f) {
                    skinValue = monster.Skin.GetImpactParam(MonsterSkin.ImpactParams.Damage,
                        monster.Skin.GetForeLimbsIndex(), monster.Skin.GetBodyIndex(),
                        monster.Skin.GetHindLimbsIndex());
                    // Weapon impact comes from the Player's selected weapon in the menu store, not
                    // from this monster's own weapon.
                    skinValue += monster.Weapon.GetImpactParam(MonsterSkin.ImpactParams.Damage,
                        (int) MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                        MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
                }

                break;

            case ImproveParamTypes.Speed:
                basicValue = RemoteSettingsMonster.Link.GetBasicSpeed(); //base Speed amount
                formulaCoef = RemoteSettingsMonster.Link.GetSpeedFormulaCoef();
                normalCoef = RemoteSettingsMonster.Link.GetSpeedNormalizedCoef();
                if (skinValue == -999f) {
                    skinValue = monster.Skin.GetImpactParam(MonsterSkin.ImpactParams.Speed,
                        monster.Skin.GetForeLimbsIndex(), monster.Skin.GetBodyIndex(),
                        monster.Skin.GetHindLimbsIndex());
                    skinValue += monster.Weapon.GetImpactParam(MonsterSkin.ImpactParams.Speed,
                        (int) MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                        MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
                }

                break;

            case ImproveParamTypes.MaxHealth:
                basicValue = RemoteSettingsMonster.Link.GetBasicMaxHealth(); //base MaxHealth amount
                formulaCoef = RemoteSettingsMonster.Link.GetMaxHealthFormulaCoef();
                normalCoef = RemoteSettingsMonster.Link.GetMaxHealthNormalizedCoef();
                if (skinValue == -999f) {
                    skinValue = monster.Skin.GetImpactParam(MonsterSkin.ImpactParams.MaxHealth,
                        monster.Skin.GetForeLimbsIndex(), monster.Skin.GetBodyIndex(),
                        monster.Skin.GetHindLimbsIndex());
                    skinValue += monster.Weapon.GetImpactParam(MonsterSkin.ImpactParams.MaxHealth,
                        (int) MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().Type,
                        MI_Menu.Link.Store.Player.WeaponData.GetSelectedWeapon().ViewID);
                }

                break;

            case ImproveParamTypes.WeaponDamage:
                if (monster != null && monster.Weapon != null) {
                    WeaponParams wp = WeaponsManager.Link.Guns[(int) monster.Weapon.GetWeaponType()]
                        .Params[monster.Weapon.GetWeaponViewID()];
                    // For a Player, the selected weapon in WeaponData replaces the equipped
                    // weapon's params.
                    if (monster is Player) {
                        Player player = (Player) monster;
                        wp = WeaponsManager.Link.Guns[(int) player.WeaponData.GetSelectedWeapon().Type].Params[
                            player.WeaponData.GetSelectedWeapon().ViewID];
                    }

                    // For WeaponDamage, a given skinParams replaces the base damage instead of
                    // adding as impact, and skinValue is then zeroed.
                    if (skinValue == -999f) {
                        basicValue = wp.Damage;
                    }
                    else basicValue = skinParams;

                    skinValue = 0;
                }
                else {
                    // Without a weapon there is no weapon damage to improve, so the gain is 0.
                    basicValue = 0;
                    skinValue = 0;
                }

                // Weapon damage takes its growth coefficients from WeaponsManager rather than
                // remote settings.
                formulaCoef = WeaponsManager.Link.ImproveCoef;
                normalCoef = WeaponsManager.Link.ImproveNormalCoef;
                break;
        }

        // Speed grows linearly and the other three types grow by exponent. For example, with base
        // 5, normal 0.5, skin 2, formula 0.1 and 3 points, Speed is 5+1+0.3=6.3. With base 100,
        // normal 1, skin 10, formula 1.05 and 2 points, Damage is 110*1.1025=121.275.
        if (type == ImproveParamTypes.Speed)
            improveValue = basicValue + normalCoef * skinValue + formulaCoef * (GetImproveParam(type) + addToImproveParam);
        //Acceleration
        else if (type == ImproveParamTypes.Damage || type == ImproveParamTypes.MaxHealth ||
                type == ImproveParamTypes.WeaponDamage)
            improveValue = (basicValue + normalCoef * skinValue) *
                        Mathf.Pow(formulaCoef, GetImproveParam(type) + addToImproveParam); //Exponent

        // Subtracting the base leaves only the bonus, skin contribution included, so the examples
        // give 1.3 and 21.275.
        return improveValue - basicValue;
    }
}
