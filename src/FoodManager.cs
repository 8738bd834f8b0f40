/*
 * Pools the scene's food objects and decides where they appear. Start reads the pool sizes from
 * remote settings and creates standard food plus a batch of cemetery food for each cemetery trap.
 * It then spawns the standard items and hides any monster remains. The three typed lists are
 * filled lazily from poolFood by their getters, so Start must create the lists before any getter
 * runs. Cemetery food is later scattered around a given cemetery up to a per-zone cap, and monster
 * remains are reused one at a time at a kill position.
 */
using System.Collections.Generic;
using UnityEngine;

public class FoodManager : MonoBehaviour
{
	public enum fType
	{
		Standart,
		MonsterRemains,
		Cemetery
	}
	/// <summary>
	/// Set in Awake, so other scripts can reach it from their own Start.
	/// </summary>
	public static FoodManager Link {get;private set;}
	public List<Food> poolFood;
	public MeshFilter[] poolMeshStandartFood;

	[System.NonSerialized] internal List<GameObject> PoolStandartFood;
	[System.NonSerialized] internal List<GameObject> PoolMonsterRemains;
	[System.NonSerialized] internal List<GameObject> PoolCemeteryFood;

	public GameObject FoodPrefab;

	/// <summary>
	/// Overwritten in Start by the remote value, which falls back to 90 when the key is absent.
	/// </summary>
	private int _countFood = 250;
	private int _countCemeteryFood = 10;

	private void Awake()
	{
		Link = this;
	}

	private void Start()
	{
		_countFood = RemoteSettings.GetInt("AmountOfFood", 90);
		_countCemeteryFood = RemoteSettings.GetInt("AmountOfCemeteryFoodOnOneCem", 10);

		if (poolFood == null)
		{
			poolFood = new List<Food>();
		}

		CreateFood();
		CreateCemeteryFood();

		PoolStandartFood = new List<GameObject>();
		PoolMonsterRemains = new List<GameObject>();
		PoolCemeteryFood = new List<GameObject>();

		spawnAllStandartFood();
		hideAllMonsterRemains();
	}

	private void CreateFood()
	{
		Transform TFoodContainer = GameObject.FindGameObjectWithTag("FoodContainer").transform;
		for (int i = 0; i < _countFood; i++)
		{
			GameObject newFood = Instantiate(FoodPrefab,
				new Vector3(-100, 0, 0),
				Quaternion.identity);
			newFood.transform.SetParent(TFoodContainer);
			poolFood.Add(newFood.GetComponent<Food>());
		}
	}

	private void CreateCemeteryFood()
	{
		Transform tCemeteryFoodContainer = GameObject.FindGameObjectWithTag("CemeteryFoodContainer").transform;
		// One batch per cemetery trap known at this point: with 10 per cemetery and 3 traps, 30
		// items are created, all hidden until spawned.
		for (int i = 0; i < _countCemeteryFood * TrapsManager.Link.PoolDebuffDamage.Count; i++)
		{
			GameObject newFood = Instantiate(FoodPrefab,
				new Vector3(-100, 0, 0),
				Quaternion.identity);
			newFood.transform.SetParent(tCemeteryFoodContainer);
			Food fd = newFood.GetComponent<Food>();
			fd.FoodType = fType.Cemetery;
			poolFood.Add(fd);
			fd.SetRandomMesh();
			newFood.SetActive(false);
		}
	}

	private void spawnAllStandartFood()
	{
		if (poolFood.Count < 1)
		{
			return;
		}
		foreach (var t in poolFood)
		{
			if (t == null)
			{
				continue;
			}
			if (t.FoodType != fType.Standart)
			{
				continue;
			}
			t.Spawn();
		}
	}

	private void hideAllMonsterRemains()
	{
		foreach (var f in GetMonsterRemainsFood())
		{
			f.SetActive(false);
		}
	}


	internal List<GameObject> GetStandartFood()
	{
		// Returns null before Start has created the list. A filled list is returned as cached, and
		// an empty list is rescanned from poolFood on every call.
		if (PoolStandartFood == null)
		{
			return null;
		}
		if (PoolStandartFood != null && PoolStandartFood.Count > 0)
		{
			return PoolStandartFood;
		}
		foreach (var d in poolFood)
		{
			if(d.FoodType != fType.Standart) continue;
			PoolStandartFood.Add(d.gameObject);
		}
		return PoolStandartFood;
	}

	internal List<GameObject> GetCemeteryFood()
	{
		if (PoolCemeteryFood == null)
		{
			return null;
		}
		if (PoolCemeteryFood != null && PoolCemeteryFood.Count > 0)
		{
			return PoolCemeteryFood;
		}
		foreach (var d in poolFood)
		{
			if(d.FoodType != fType.Cemetery) continue;
			PoolCemeteryFood.Add(d.gameObject);
		}
		return PoolCemeteryFood;
	}

	internal List<GameObject> GetMonsterRemainsFood()
	{
		if (PoolMonsterRemains != null && PoolMonsterRemains.Count > 0)
		{
			return PoolMonsterRemains;
		}
		foreach (var d in poolFood)
		{
			if(d.FoodType != fType.MonsterRemains) continue;
			PoolMonsterRemains.Add(d.gameObject);
		}
		return PoolMonsterRemains;
	}

	internal void SpawnStandartFood(GameObject objFood)
	{
		Food fd = objFood.GetComponent<Food>();
		if (fd == null)
		{
			return;
		}
		fd.Spawn();
	}

	internal void SpawnCemeteryFood(TrapDebuffDamage cemetery)
	{
		var cemeteryFood = GetCemeteryFood();
		foreach (var food in cemeteryFood)
		{
			if(food.activeSelf) continue;
			// Stops once this cemetery holds the per-zone count, so repeated calls only top it up.
			if (cemetery.FoodInZone.Count >= _countCemeteryFood)
			{
				break;
			}

			// Scatters inside a square two units smaller than the collider's x radius: a radius of
			// 6 gives offsets between -4 and 4 on x and z, and the food keeps its own height.
			float x = cemetery.ColliderRadius.x - 2;
			food.transform.position = new Vector3(
				cemetery.transform.position.x + UnityEngine.Random.Range(-x, x), 
				food.transform.position.y,
				cemetery.transform.position.z + UnityEngine.Random.Range(-x, x));
			food.SetActive(true);
			cemetery.FoodInZone.Add(food.GetComponent<Food>());
		}
	}

	internal void SpawnMonsterRemains(Vector3 position, int monsterLevel, bool isAnimate = false)
	{
		foreach (var f in GetMonsterRemainsFood())
		{
			// Reuses the first inactive remains only, and nothing spawns if all are active. A
			// level 3 monster yields 13 DNA.
			if(f.activeSelf) continue;
			Food fd = f.GetComponent<Food>();
			fd.Spawn();

			f.SetActive(true);
			f.transform.position = position + new Vector3(1, 0, 0);
			fd.AddsDNA = 10 + monsterLevel;
			if (isAnimate)
			{
				f.GetComponent<MoveObjectOnArc>().Move();
			}
			break;
		}
	}
}
