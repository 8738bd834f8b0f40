using System.Collections.Generic;
using UnityEngine;
using static Achievement;

//Данные о достижениях определенного игрока
public class AchievementData
{
    public List<AchievementStatus> Achievement;

    /// <summary>
    /// Loading reads AchievementsManager.Link, so that singleton's Awake must already have run when
    /// a player's data is built.
    /// </summary>
    public AchievementData()
    {
        Achievement = new List<AchievementStatus>();

        LoadAchievements(); //загрузить достижения для текущего игрока
    }

    /// <summary>
    /// сбросить на диск все достижения игрока
    /// </summary>
    public void SaveAllAchievements()
    {
        foreach (var achievement in Achievement)
        {
            SaveAchievement(achievement);
        }
    }

    /// <summary>
    /// сбросить на диск данное достижение
    /// </summary>
    public void SaveAchievement(AchievementStatus achiev)
    {
        //сбросить количество выполненных шагов
        PlayerPrefs.SetInt("Achiev_" + achiev.Name, achiev.CompletedSteps);

        //сбросить статус: получено достижение или нет
        string isreceived = string.Empty;
        // Stores one int per granted level, comma-joined, e.g. [2,1,0] becomes "2,1,0".
        foreach (int received in achiev.IsReceived)
        {
            isreceived = isreceived + received + ",";
        }
        isreceived = isreceived.TrimEnd(',');

        // With no levels recorded the status key is not written, so any earlier stored value stays
        // as it was.
        if (isreceived.Length > 0)
            PlayerPrefs.SetString("Achiev_Status_" + achiev.Name, isreceived);
    }
    
    void LoadAchievements()
    {
       foreach (Achievement achiev in AchievementsManager.Link.Achievements)
        {
            AchievementStatus status = new AchievementStatus();

            //получить имя достижения
            status.Name = achiev.Name;

            //получить количество выполненных шагов на данный момент
            status.CompletedSteps = PlayerPrefs.GetInt("Achiev_" + achiev.Name);

            //Получили ли уже это достижение
            string str = PlayerPrefs.GetString("Achiev_Status_" + achiev.Name);
            // A status key that was never saved leaves IsReceived empty.
            if (str.Length > 0)
            {
                //строку статуса в массив строк
                string[] tokens = str.Split(',');

                foreach (string token in tokens)
                {
                    // Any token other than "2" or "1" loads as NotReceived.
                    if (token == "2")
                        status.IsReceived.Add((int)AchievementStatus.ReceivedStatus.ReceivedAndGrabbedBonus);
                    else
                        if (token == "1")
                        status.IsReceived.Add((int)AchievementStatus.ReceivedStatus.Received);
                    else
                        status.IsReceived.Add((int)AchievementStatus.ReceivedStatus.NotReceived);
                }
            }
            
            //добавим достижение в список
            Achievement.Add(status);
        }       
    }

    /// <summary>
    /// Прибавить к определенному достижению?
    /// </summary>
    /// <param name="Achiev"></param>
    /// <param name="progress"></param>
    public void AddProgress(eType Achiev, int progress)
    {
        // Goes through SetProgress so increments are also clamped, checked for levels and saved. A
        // negative progress lowers the count.
        SetProgress(Achiev, GetProgress(Achiev) + progress); //прибавить к достижению с именем Achiev значение в переменной progress
    }

    /// <summary>
    /// Установить у определенного достижения значение?
    /// </summary>
    /// <param name="Achiev"></param>
    /// <param name="progress"></param>
    public void SetProgress(eType Achiev, int progress)
    {
        AchievementStatus achiev = GetAchievementStatus(Achiev);

        //значение выполнения для данного достижения
        int value = AchievementsManager.Link.Achievements[(int)Achiev].MaximumValue;

        //данное достижение ещё не инициализированно
        if (achiev == null)
        {
            // A type that was absent at load time gets its status created here.
            achiev = new AchievementStatus();
            achiev.Name = Achiev;
            Achievement.Add(achiev);
        }

        achiev.CompletedSteps = progress;
        
        //ограничиваем достижения, чтобы не превысили значение value
        if (achiev.CompletedSteps > value) achiev.CompletedSteps = value;
      
        //выдача достижения за конкретные уровни 
        if ((achiev.CompletedSteps == 1) && (achiev.CompletedSteps == AchievementsManager.Link.Achievements[(int)Achiev].MaximumValue) && !achiev.IsAlreadyReceived(Achiev, 0))
        {
            //выдача без уровней
            Give(Achiev, 0);
        }
        else
        {
            //выдача с уровнем
            List<int> levelValues = AchievementsManager.Link.Achievements[(int)Achiev].LevelValue;
            for (int i = 0; i < levelValues.Count; i++)
            {
                if (achiev.CompletedSteps >= levelValues[i])
                    if (!achiev.IsAlreadyReceived(Achiev, i)) Give(Achiev, i);
            }
        }
        
        //сбросить это достижение на диск.
        SaveAchievement(achiev);
    }

    /// <summary>
    /// Получить значение определенного достижения
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public int GetProgress(eType Achiev)
    {
        int progress = 0;

        AchievementStatus achiev = GetAchievementStatus(Achiev);

        if (achiev == null)
        {
            //ещё нет такого достижения. 
            return progress;
        }

        progress = achiev.CompletedSteps;

        return progress;
    }

    /// <summary>
    /// Выдать достижение
    /// </summary>
    /// <param name="Achiev"></param>
    void Give(eType Achiev, int level)
    {
        //информация о поученном достижении
        AchievementStatus status = GetAchievementStatus(Achiev);

        // Appends a Received entry rather than writing at index level.
        status.IsReceived.Add((int)AchievementStatus.ReceivedStatus.Received);

        // Saved before the event so listeners see the stored status.
        SaveAchievement(status);

        //Если для данного достижения выдача награды определена в заданиях, то
        if (AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count == 1)
        {
            // Achievements with a single level value report level 4 to listeners instead of the
            // index.
            level = 4;
        }
        
        DelegatesManager.OnPlayerReceivedAchievement.Invoke(Achiev, level);
    }

    #region Именованные достижения
    public AchievementStatus GetAchievementStatus(eType Achiev)
    {
        foreach(AchievementStatus res in Achievement)
        {
            if (res.Name == Achiev)
            {
                return res;
            }
        }
        // Returns null when no status has this name.
        return null;        
    }

    /// <summary>
    /// Ввернуть полученный уровень достижения, если он есть.
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public int GetAchievementLevel(eType Achiev)
    {
        AchievementStatus achiev = GetAchievementStatus(Achiev);

        int level = 0;

        // Highest received level index: levels 0 and 1 received gives 1, and none received gives
        // 0.
        for (int nl = 0; nl < AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count; nl++)
        {
            if (achiev.IsAlreadyReceived(Achiev, nl)) level = nl;
        }

        if (level >= AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count)
            level = AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count - 1;

        return level;
    }

    /// <summary>
    /// Получить следующий уровень достижения для указанного достижения
    /// </summary>
    /// <param name="Achiev"></param>
    /// <returns></returns>
    public int GetNextAchievementLevel(eType Achiev)
    {
        AchievementStatus achiev = GetAchievementStatus(Achiev);

        int nextLevel = 0;

        for (int nl = 0; nl < AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count; nl++)
        {
            // One past the highest received level, capped at the last index. With 3 levels all
            // received it returns 2.
            if (achiev.IsAlreadyReceived(Achiev, nl)) nextLevel = nl + 1;
        }

        if (nextLevel >= AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count)
            nextLevel = AchievementsManager.Link.Achievements[(int)Achiev].LevelValue.Count - 1;

        return nextLevel;
    }
    #endregion
}
