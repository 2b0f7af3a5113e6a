/*
 * Checks that the loading scene stays itself for one frame, then loads the level named in
 * levelToLoad and empties that field, or loads the main menu when the field is empty.
 */
using UnityEngine;
using Xunit;

public class LoadingSceneTests : World
{
    [Fact]
    public void LoadsTheLevelToLoadAndClearsIt_OrTheMainMenuWhenEmpty()
    {
        GameManager.Instance.levelToLoad = "tutorial_1";
        Application.LoadLevel("Loading Scene");
        Engine.Frame();
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Engine.Frame();
        Assert.Equal("tutorial_1", Application.loadedLevelName);
        Assert.Equal("", GameManager.Instance.levelToLoad);

        Application.LoadLevel("Loading Scene");
        Engine.Frames(2);
        Assert.Equal("Main Menu", Application.loadedLevelName);
    }
}
