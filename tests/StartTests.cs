/*
 * Smoke tests that start the game: the menu opens on its main screen and Play reaches the Game
 * scene in game status, or Game starts on its own. Each test ends by requiring that no engine
 * errors were logged.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
    [Fact]
    public void MenuOpensAtItsMainScreenAndPlayLoadsTheRound()
    {
        Scene.Open();
        Assert.True(EngineHost.Find("Canvas/MainMenu").activeInHierarchy);
        Assert.False(EngineHost.Find("Canvas/Store").activeSelf);
        Assert.Equal("BackMenu", AudioManager.Link.sourceBackground.clip.name);

        Scene.Get<MI_MenuMain>("Canvas/MainMenu").ClickOnPlay();
        // Play's scene change needs frames to run before the active scene is checked.
        EngineHost.RunFrames(2);

        Assert.Equal("Game", SceneManager.GetActiveScene().name);
        Assert.Equal(GameManager.eGameStatus.Game, GameManager.Link.GetGameStatus());
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void GameSceneBuildsOnItsOwnAndRunsAFrame()
    {
        Scene.Open("Game");
        EngineHost.RunFrames(1);
        Assert.True(GameObject.FindGameObjectWithTag("Player").activeInHierarchy);
        Assert.Empty(EngineHost.Errors);
    }
}
