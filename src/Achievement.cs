using System;
using System.Collections.Generic;
using UnityEngine;

// Описание одного достижения (редактируется в инспекторе AchievementsManager.Achievements).
// Порядок eType = порядок списка Achievements: Achievements[(int)type].
[Serializable]
public class Achievement
{
    public enum eType
    {
        Follower, Exterminator, Goliath, David, Executor, Devourer, Victim_of_firework, Fan, Monstercrafter,
        Watcher, Virtuoso, Mason, Rambler, Treasure_hunter, Masochist, Sadist, Undying, Trader, Sprinter,
        Athlete, Wrestler, Socializer, Critic
    }

    public eType Name;
    public string Description;          // "%value%" is replaced by LevelValue[level]
    public Sprite Icon;
    public int MaximumValue;
    public List<int> LevelValue = new List<int>();  // threshold per level

    public int GetMaxLevel()
    {
        return LevelValue.Count;
    }
}
