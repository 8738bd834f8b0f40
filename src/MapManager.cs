/*
 * Picks one map at random when the object wakes and activates only that one. The integer Range
 * excludes its upper bound, so MapID stays below GameMap.Length.
 */
using UnityEngine;
using System;

public class MapManager : MonoBehaviour
{
	public static MapManager Link { get; private set; }

	public int MapID;
    public GameObject[] GameMap;

	private void Awake()
	{
		Link = this;
		OnNewGameStarted();
	}

	private void OnDestroy()
	{
	}

    void OnNewGameStarted()
    {
        MapID = UnityEngine.Random.Range(0, GameMap.Length);

		for (int i = 0; i < GameMap.Length; i++)
        {
			if (MapID == i)
            {
                GameMap[i].SetActive(true);
            }
            else
            {
                GameMap[i].SetActive(false);
            }
        }
    }
}
