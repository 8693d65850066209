/*
 * Checks a first launch into the main menu. With PlayerPrefs emptied, it expects the default item
 * and first-time keys to be written and an existing RateUs value to be kept. It also expects the
 * start state on both navigation stacks, analytics and ad calls in the log, and background track 1
 * playing.
 */
using UnityEngine;
using Xunit;
using static GameManager;

public class GameStartTests
{
    [Fact]
    public void OpeningTheGameSeedsTheKeysAndOpensTheMainMenu()
    {
        Play.NewScene();
        // Set before the game runs, so the later check shows that startup leaves a stored value
        // alone.
        PlayerPrefs.SetInt("RateUs", 1);
        Play.Game(GameState.StartGameScene, Play.Prefab<StartGameScene>());
        foreach (string key in new[] { "Sharpner1", "Sharpner5", "Eraser5", "Pencil4", "Tent3", "TableCloth3", "Vases5", "CatCollar3", "RemoveAds", "FirstTimeLevelSelection", "FirstTimeSceneOneSelection", "FirstTimeSceneTwoWashingSelection" })
            Assert.True(PlayerPrefs.HasKey(key), key);
        Assert.False(PlayerPrefs.HasKey("Pencil5"));
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.Equal((int)GameState.StartGameScene, MenuManager.Instance.navigationStack.Peek());
        Assert.Equal(GameState.StartGameScene, GameManager.Instance.Stack_Peek);
        Assert.True(Play.Logged("GA_Analytics: screen MainMenu"));
        Assert.True(Play.Logged("ConsoliAds: banner at TOP"));
        Assert.True(Play.Track(1));
    }
}
