using UnityEngine;

/// <summary>
/// Holds monster balance values, with local defaults that remote settings override when present.
/// </summary>
public class RemoteSettingsMonster : MonoBehaviour {

	public static RemoteSettingsMonster Link { get; private set; }

	// Monster
	float _BasicSpeed = 7f;
	float _SpeedFormulaCoef = 0.15f;
	float _SpeedNormalizedCoef = 0.07f;
	float _BasicDamage = 20f;
	float _DamageFormulaCoef = 1.05f;
	float _DamageNormalizedCoef = 0.2f;
	float 	_BasicMaxHealth = 100f;
	float _MaxHealthFormulaCoef = 1.05f;
	float _MaxHealthNormalizedCoef = 1f;

	public float NextLevelExpMultiplier = 3f;

	void Awake() {
		RemoteSettingsMonster.Link = this;
	}

	// Use this for initialization
	void Start () {
		ReadData();
	}

	/// <summary>
	/// Applies current values at once and then again on every remote update.
	/// </summary>
	public void ReadData() {
		HandleRemoteUpdate();
		RemoteSettings.Updated += HandleRemoteUpdate;
	}

	void OnDestroy() {
		RemoteSettings.Updated -= HandleRemoteUpdate;
	}

	void HandleRemoteUpdate() {
		FillSkinParam("SkinParam_BodyDamage", MonsterSkin.eSkinElement.Body);
		FillSkinParam("SkinParam_BodyHealth", MonsterSkin.eSkinElement.Body);
		FillSkinParam("SkinParam_BodySpeed", MonsterSkin.eSkinElement.Body);
		FillSkinParam("SkinParam_BodyCost", MonsterSkin.eSkinElement.Body);
		
		FillSkinParam("SkinParam_ForeLimbsDamage", MonsterSkin.eSkinElement.ForeLimbs);
		FillSkinParam("SkinParam_ForeLimbsHealth", MonsterSkin.eSkinElement.ForeLimbs);
		FillSkinParam("SkinParam_ForeLimbsSpeed", MonsterSkin.eSkinElement.ForeLimbs);
		FillSkinParam("SkinParam_ForeLimbsCost", MonsterSkin.eSkinElement.ForeLimbs);

		FillSkinParam("SkinParam_HindLimbsDamage", MonsterSkin.eSkinElement.HindLimbs);
		FillSkinParam("SkinParam_HindLimbsHealth", MonsterSkin.eSkinElement.HindLimbs);
		FillSkinParam("SkinParam_HindLimbsSpeed", MonsterSkin.eSkinElement.HindLimbs);
		FillSkinParam("SkinParam_HindLimbsCost", MonsterSkin.eSkinElement.HindLimbs);

		// Misc only has a cost entry; damage, health and speed keys exist only for the three body
		// parts.
		FillSkinParam("SkinParam_MiscCost", MonsterSkin.eSkinElement.Misc);

		_BasicDamage = RemoteSettings.GetFloat("Monster_BasicDamage", _BasicDamage);
		_BasicSpeed = RemoteSettings.GetFloat("Monster_BasicSpeed", _BasicSpeed);
		_BasicMaxHealth = RemoteSettings.GetFloat("Monster_BasicMaxHealth", _BasicMaxHealth);

		_DamageFormulaCoef = RemoteSettings.GetFloat("Monster_DamageFormulaCoef", _DamageFormulaCoef);
		_DamageNormalizedCoef = RemoteSettings.GetFloat("Monster_DamageNormalizedCoef", _DamageNormalizedCoef);
		_SpeedFormulaCoef = RemoteSettings.GetFloat("Monster_SpeedFormulaCoef", _SpeedFormulaCoef);
		_SpeedNormalizedCoef = RemoteSettings.GetFloat("Monster_SpeedNormalizedCoef", _SpeedNormalizedCoef);
		_MaxHealthFormulaCoef = RemoteSettings.GetFloat("Monster_MaxHealthFormulaCoef", _MaxHealthFormulaCoef);
		_MaxHealthNormalizedCoef = RemoteSettings.GetFloat("Monster_MaxHealthNormalizedCoef", _MaxHealthNormalizedCoef);

		NextLevelExpMultiplier = RemoteSettings.GetFloat("Monster_ExpToNextLevelMul", NextLevelExpMultiplier);
	}

	/// <summary>
	/// Parse data from string, where arguments splitted by '-' and put them to skin data.
	/// </summary>
	/// <param name="stringData">String data.</param>
	/// <param name="typeElement">Type element.</param>
	private void FillSkinParam(string stringData, MonsterSkin.eSkinElement typeElement) {
		// Which stat is written is chosen by a substring of the key name, so a key must contain
		// exactly one of Damage, Health, Speed or Cost.
		int[] values = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(stringData));

		int iCategory = 0;
		int iType = 0;
		int iElement = 0;

		for(int i = 0; i < values.Length; i++) {
			// Extra values beyond the total slot count are ignored.
			if(i >= GameConstants.FORM_COUNT_CATEGORIES * GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE * GameConstants.FORM_COUNT_TYPES_IN_CATEGORY) {
				break;
			}

			if(typeElement == MonsterSkin.eSkinElement.ForeLimbs) {
				if(stringData.Contains("Damage")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].ForeLimbs[iElement].DamageImpact = values[i];
				} else if(stringData.Contains("Health")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].ForeLimbs[iElement].MaxHealthImpact = values[i];
				} else if(stringData.Contains("Speed")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].ForeLimbs[iElement].SpeedImpact = values[i];
				} else if(stringData.Contains("Cost")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].ForeLimbs[iElement].CostDNA = values[i];
				}
			}

			if(typeElement == MonsterSkin.eSkinElement.Body) {
				if(stringData.Contains("Damage")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].Body[iElement].DamageImpact = values[i];
				} else if(stringData.Contains("Health")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].Body[iElement].MaxHealthImpact = values[i];
				} else if(stringData.Contains("Speed")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].Body[iElement].SpeedImpact = values[i];
				} else if(stringData.Contains("Cost")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].Body[iElement].CostDNA = values[i];
				}
			}

			if(typeElement == MonsterSkin.eSkinElement.HindLimbs) {
				if(stringData.Contains("Damage")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].HindLimbs[iElement].DamageImpact = values[i];
				} else if(stringData.Contains("Health")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].HindLimbs[iElement].MaxHealthImpact = values[i];
				} else if(stringData.Contains("Speed")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].HindLimbs[iElement].SpeedImpact = values[i];
				} else if(stringData.Contains("Cost")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].HindLimbs[iElement].CostDNA = values[i];
				}
			}

			if(typeElement == MonsterSkin.eSkinElement.Misc) {
				if(stringData.Contains("Cost")) {
					PrefabsMonsterSkin.Link.Skin[iCategory].TypeElement[iType].Misc[iElement].CostDNA = values[i];
				}
			}

			iElement++;

			// Values fill elements first, then types, then categories. With three elements per
			// type, value 3 goes to type 1, element 0.
			if(iElement == GameConstants.FORM_COUNT_ELEMENTS_IN_TYPE) {
				iType++;
				iElement = 0;
			}

			// The category rolls over once all its types have been filled.
			if(iType == GameConstants.FORM_COUNT_TYPES_IN_CATEGORY) {
				iCategory++;
				iType = 0;
				iElement = 0;
			}
		}
	}

	/// <summary>
	/// The monster's basic speed. The bigger - the better.
	/// </summary>
	public float GetBasicSpeed() {
		return _BasicSpeed;
	}

	/// <summary>
	/// The monster's formula speed coef. A equation: x^y, where:
	/// x - element's improve speed param.
	/// </summary>
	public float GetSpeedFormulaCoef() {
		return _SpeedFormulaCoef; 
	}

	/// <summary>
	/// The monster's normalized Speed coef. Between near and far players.
	/// </summary>
	public float GetSpeedNormalizedCoef() {
		return _SpeedNormalizedCoef; 
	}

	/// <summary>
	/// The monster's basic damage. The bigger - the better.
	/// </summary>
	public float GetBasicDamage() {
		return _BasicDamage;
	}

	/// <summary>
	/// The monster's formula damage coef. A equation: x^y, where:
	/// x - element's improve damage param.
	/// </summary>
	public float GetDamageFormulaCoef() {
		return _DamageFormulaCoef; 
	}

	/// <summary>
	/// The monster's normalized damage coef. Between near and far players.
	/// </summary>
	public float GetDamageNormalizedCoef() {
		return _DamageNormalizedCoef; 
	}

	/// <summary>
	/// The monster's basic max health. The bigger - the better.
	/// </summary>
	public float GetBasicMaxHealth() {
		return _BasicMaxHealth;
	}

	/// <summary>
	/// The monster's formula max health coef. A equation: x^y, where:
	/// x - element's improve max health param.
	/// </summary>
	public float GetMaxHealthFormulaCoef() {
		return _MaxHealthFormulaCoef; 
	}

	/// <summary>
	/// The monster's normalized max health coef. Between near and far players.
	/// </summary>
	public float GetMaxHealthNormalizedCoef() {
		return _MaxHealthNormalizedCoef; 
	}
}
