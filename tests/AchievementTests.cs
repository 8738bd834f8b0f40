/*
 * Checks achievement progress through the menu player's AchievementData. Each case opens the scene
 * and records the levels announced on DelegatesManager.OnPlayerReceivedAchievement. It then calls
 * AddProgress and compares the announced levels, the stored progress and the saved status string.
 * A freshly built AchievementData must read back the same saved progress.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Achievement;

public class AchievementTests
{
    [Fact]
    public void ProgressIsClampedAndEachLevelIsGivenOnce()
    {
        Scene.Open();
        var data = MI_Menu.Link.player.AchievementData;
        var given = new List<int>();
        DelegatesManager.OnPlayerReceivedAchievement += (t, level) => { if (t == eType.Devourer) given.Add(level); };

        // At 20 the first level (0) is reached and at 21 the second. 10000 is capped at 401, which
        // reaches level 2. The last add, already at the cap, announces nothing.
        data.AddProgress(eType.Devourer, 20);
        data.AddProgress(eType.Devourer, 1);
        data.AddProgress(eType.Devourer, 10000);
        data.AddProgress(eType.Devourer, 1);

        Assert.Equal(new[] { 0, 1, 2 }, given);
        Assert.Equal(401, data.GetProgress(eType.Devourer));
        Assert.Equal("1,1,1", PlayerPrefs.GetString("Achiev_Status_Devourer"));
        Assert.Equal(401, new AchievementData().GetProgress(eType.Devourer));
    }

    [Fact]
    public void SingleStepAchievementIsGivenAtOne()
    {
        Scene.Open();
        var data = MI_Menu.Link.player.AchievementData;
        int level = -1;
        DelegatesManager.OnPlayerReceivedAchievement += (t, l) => { if (t == eType.Mason) level = l; };

        data.AddProgress(eType.Mason, 1);

        Assert.Equal(4, level);
        Assert.True(data.GetAchievementStatus(eType.Mason).IsAlreadyReceived(eType.Mason, 0));
    }
}
