using System.Collections.Generic;

// Состояние одного достижения у игрока.
public class AchievementStatus
{
    // Numbers are the save format of Achiev_Status_<eType>.
    public enum ReceivedStatus { NotReceived = 0, Received = 1, ReceivedAndGrabbedBonus = 2 }

    public Achievement.eType Name;
    public int CompletedSteps;
    public List<int> IsReceived = new List<int>();  // (int)ReceivedStatus per level, in level order

    public bool IsAlreadyReceived(Achievement.eType achiev, int level)
    {
        return GetReceivedStatus(level) != ReceivedStatus.NotReceived;
    }

    public ReceivedStatus GetReceivedStatus(int level)
    {
        if (level < 0 || level >= IsReceived.Count) return ReceivedStatus.NotReceived;
        return (ReceivedStatus)IsReceived[level];
    }

    public void SetReceivedStatus(ReceivedStatus status, int level)
    {
        if (level >= 0 && level < IsReceived.Count) IsReceived[level] = (int)status;
    }

    // Levels reached so far: index of the last received level + 1 (0 = none).
    public int GetActualLevel()
    {
        for (int i = IsReceived.Count - 1; i >= 0; i--)
        {
            if (IsReceived[i] != (int)ReceivedStatus.NotReceived) return i + 1;
        }
        return 0;
    }
}
