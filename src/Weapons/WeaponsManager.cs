/*
 * Keeps one persistent set of weapon stats and fills each weapon's per-mesh parameters from remote
 * settings strings, at Start and again whenever remote settings update. Each weapon gets one
 * parameter slot per mesh, and GetWeapons exposes the same meshes as drum entries.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

namespace Weapons
{
	public class WeaponsManager : MonoBehaviour
	{
		public enum eType { Gloves, Fun, Stick }
		[ArrayElementTitle("Type")]
		public List<WeaponEntity> Guns = new List<WeaponEntity>();

		public float ImproveCoef = 1.05f;
		public float ImproveNormalCoef = 1.00f;

		public static WeaponsManager Link { get; private set; }

		void Awake()
		{
			// A second instance is destroyed at once, so the first one survives scene loads and
			// stays Link.
			if (Link)
			    DestroyImmediate(gameObject);
			else
			{ 
				Link = this;
				DontDestroyOnLoad(gameObject);
			}
		}

		void Start()
		{
			HandleRemoteUpdate();
			RemoteSettings.Updated += new RemoteSettings.UpdatedEventHandler(HandleRemoteUpdate);
		}

		void HandleRemoteUpdate()
		{
			for (int t = 0; t < Guns.Count; t++)
			{
				// Params is rebuilt on each update, so stats missing from a remote string fall
				// back to WeaponParams defaults rather than keeping older values.
				Guns[t].Params = new WeaponParams[Guns[t].Mesh.Length];
				for (int j = 0; j < Guns[t].Mesh.Length; j++)
					Guns[t].Params[j] = new WeaponParams();

				// Keys use the enum name for index t, so index 0 reads "Gloves_Damage". Guns must
				// be ordered like eType. Value j applies to mesh j; values past the last mesh are ignored.
				float[] damages = Helper.ReadDataFromStringToFloat(RemoteSettings.GetString(((eType)t) + "_Damage"));
				for (int j = 0; j < damages.Length && j < Guns[t].Params.Length; j++)
				{
					Guns[t].Params[j].Damage = damages[j];
				}

				Debug.Log(((eType)t) + RemoteSettings.GetString(((eType)t) + "_Cost"));
				int[] values = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(((eType)t) + "_Cost"));
				for (int j = 0; j < values.Length && j < Guns[t].Params.Length; j++)
				{
					Guns[t].Params[j].Cost = values[j];
				}

				values = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(((eType)t) + "_ImpactOnMaxHealth"));
				for (int j = 0; j < values.Length && j < Guns[t].Params.Length; j++)
				{
					Guns[t].Params[j].ImpactOnMaxHealth = values[j];
				}

				values = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(((eType)t) + "_ImpactOnSpeed"));
				for (int j = 0; j < values.Length && j < Guns[t].Params.Length; j++)
				{
					Guns[t].Params[j].ImpactOnSpeed = values[j];
				}

				values = Helper.ReadDataFromStringToInt(RemoteSettings.GetString(((eType)t) + "_ImpactOnDamage"));
				for (int j = 0; j < values.Length && j < Guns[t].Params.Length; j++)
				{
					Guns[t].Params[j].ImpactOnDamage = values[j];
				}
			}

			// The current value is the fallback, so an absent key keeps the inspector or previous
			// value.
			ImproveCoef = RemoteSettings.GetFloat("Weapons_ImpactFormulaCoef", ImproveCoef);
			ImproveNormalCoef = RemoteSettings.GetFloat("Weapons_ImpactNormalizedCoef", ImproveNormalCoef);
		}

		public List<IDrumElement> GetWeapons(int Type)
		{
			List<IDrumElement> list = new List<IDrumElement>();
			// Type indexes Guns and is cast to eType, so both need the same order; one entry is
			// made per mesh variant.
			for (int i = 0; i < Guns[Type].Mesh.Length; i++)
			{
				WeaponType weapon = new WeaponType((eType)Type, i);
				list.Add(weapon);
			}
			return list;
		}

		public static WeaponType GenerateRandomWeapon()
		{
			// Picks from the enemy weapons using the player's level.
			return EnemyWeapons.Link.GetRandomWeapon(MI_Menu.Link.player.Level, true);
		}
	}
}
