// In a level: the pause panel (resume, restart, next level, level select, main menu) and the level's details at the start.
using UnityEngine;
using Xunit;

public class PauseTests : World
{
    /// <summary>
    /// Runs each line as a Host.Execute command, in the order given.
    /// </summary>
    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }

    static string Text(string name) { return Find<UILabel>(name).text; }

    static bool Shown(string panel) { return Find<UIPanel>(panel).enabled; }

    /// <summary>
    /// UIController's flag for the dark overlay behind the pause panel and the level card.
    /// </summary>
    static bool Overlay() { return Find<UIController>("UI Root").overlayActive; }

    // Plays level n of world 1 from the level list: the first tap selects it, the second loads it.
    static void Play(int n)
    {
        Open("New Level Select");
        // The first click selects the level and the second loads it; the wait covers the loading
        // scene, and the assert stops the test early if level "1_n" did not load.
        Run("click \"Wrapper#" + n + "\"", "click \"Wrapper#" + n + "\"", "wait 1");
        Assert.Equal("1_" + n, Application.loadedLevelName);
    }

    /// <summary>
    /// Touches both wheels down, then holds pump for 1.2 s and lets go, so the bike is moving
    /// before a crash or finish touch.
    /// </summary>
    static void RideOff()
    {
        Run("contact \"bike_mdl:FrontWheelControl\" on", "contact \"bike_mdl:RearWheelControl\" on",
            "press \"Pump button\"", "wait 1.2", "release \"Pump button\"");
    }

    [Fact]
    public void PauseStopsTimeAndShowsThePanelAndTheCard_ResumeStartsTimeAndHidesThem()
    {
        Play(3);
        Run("tap \"Pause button\"");
        // Pausing sets timeScale to 0 and shows the pause buttons, the level card and the overlay.
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.Instance.isPaused && Overlay());
        Assert.True(Shown("Pause Buttons") && Shown("Middle Text"));
        Run("wait 0.5");   // the tweens and the top text go by real time
        Assert.Equal("Paused!", Text("2. Top Text"));
        Assert.Equal("Woods 3", Text("Middle Text/2. Level Title"));
        // The level card has slid to its end marker after half a second.
        Assert.Equal(Host.Object("Middle Text End Position").transform.position, Host.Object("Middle Text").transform.position);

        // Resume restores timeScale 1 and clears isPaused at once. The panels and the overlay are
        // gone 0.3 s later, and the pause button's collider is enabled again.
        Run("click resumeButton");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused);
        Run("wait 0.3");
        Assert.False(Shown("Pause Buttons") || Shown("Middle Text") || Overlay());
        Assert.True(Find<BoxCollider>("Sprite (pause_button)").enabled);
        NoErrors();
    }

    [Theory]
    [InlineData("touch Head Rock enter")]
    [InlineData("touch Finish Frame stay")]
    public void PauseIsRefusedAfterACrashAndAtTheFinish(string ending)
    {
        Play(3);
        RideOff();
        // Both the pause tap and escape are tried after the crash or finish. Neither pauses, and
        // escape does not leave level 1_3.
        Run(ending, "wait 0.2", "tap \"Pause button\"", "key escape down", "key escape up", "wait 0.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused);
        Assert.NotEqual("Paused!", Text("2. Top Text"));
        Assert.Equal("1_3", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void RestartOnThePausePanelAtTheFinish_StartsTheLevelOver()
    {
        Play(3);
        RideOff();
        // At the finish the pause panel shows by itself with resume disabled.
        Run("touch Finish Frame stay", "wait 1");
        bikeState state = Find<bikeState>("2. Player");
        Assert.True(state.hasFinishedLevel && Shown("Pause Buttons"));
        Assert.False(Find<UIButton>("resumeButton").isEnabled);

        // Restart clears the finished, active and pedalled flags and puts the player within 0.01
        // of startPosition. It also resets the score to "0", hides the panel, enables resume again
        // and disables the large restart button.
        Run("touch Finish Frame exit", "click restartButtonLarge", "wait 0.5");
        Assert.False(state.hasFinishedLevel || state.isActive || state.hasPedalled);
        Assert.True((Host.Object("2. Player").transform.position - state.startPosition).magnitude < 0.01f);
        Assert.Equal("0", Text("levelScore"));
        Assert.False(Shown("Pause Buttons") || Overlay());
        Assert.True(Find<UIButton>("resumeButton").isEnabled);
        Assert.False(Find<UIButton>("restartButtonLarge").isEnabled);
        NoErrors();
    }

    [Fact]
    public void NextLevel_LoadsTheNextOfTheWorldWithItsDetailsShown_AClickDismissesThem()
    {
        Play(3);
        // Next level goes through the Loading Scene, from 1_3 to 1_4. lastPlayedLevel keeps 1_3,
        // and the new level opens paused with its card shown.
        Run("tap \"Pause button\"", "click nextLevelButton");
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Run("wait 1");
        Assert.Equal("1_4", Application.loadedLevelName);
        Assert.Equal("1_4", GameManager.Instance.levelIdentifier);
        Assert.Equal("1_3", GameManager.Instance.lastPlayedLevel);
        Assert.Equal(0f, Time.timeScale);
        Assert.True(GameManager.Instance.isPaused && Overlay() && Shown("Middle Text"));
        Assert.Equal("Woods 4", Text("Middle Text/2. Level Title"));
        Assert.Equal(Host.Object("Middle Text End Position").transform.position, Host.Object("Middle Text").transform.position);

        Run("click \"UI Root\"");   // the whole screen: its UIButton calls UIController.DismissLevelDetails
        Assert.Equal(1f, Time.timeScale);
        // Dismissing the card unpauses, removes the overlay and disables UI Root's collider; the
        // card is hidden by 0.6 s.
        Assert.False(GameManager.Instance.isPaused || Overlay() || Find<BoxCollider>("UI Root").enabled);
        Run("wait 0.6");
        Assert.False(Shown("Middle Text"));
        NoErrors();
    }

    [Fact]
    public void NextLevel_IsDisabledOnTheLastLevelOfTheWorld()
    {
        // Level 12 is the last of world 1, so nextLevelButton is disabled, the click does nothing
        // and the game stays paused.
        Play(12);
        Run("tap \"Pause button\"", "click nextLevelButton");
        Assert.False(Find<UIButton>("nextLevelButton").isEnabled);
        Assert.Equal("1_12", Application.loadedLevelName);
        Assert.True(GameManager.Instance.isPaused);
        NoErrors();
    }

    [Theory]
    [InlineData("click levelSelectButton", "New Level Select")]
    [InlineData("click mainMenuButton", "Main Menu")]
    [InlineData("key escape down;key escape up", "New Level Select")]
    public void LevelSelectMainMenuAndEscape_LeaveThroughTheLoadingScene(string action, string scene)
    {
        Play(3);
        Run("tap \"Pause button\"");
        // The escape row is split on ';' into a key-down and a key-up command. Every path resets
        // timeScale and isPaused before the loading scene and reaches its target within 3 frames;
        // escape leads to the level select.
        Run(action.Split(';'));
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused);
        Run("frames 3");
        Assert.Equal(scene, Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void TheLevelCardReplaysTheLevelUnpaused_LevelsStillLeadsToTheLevelSelect()
    {
        Play(2);
        // Clicking the card while paused reloads 1_2 unpaused. The ride that follows shows the
        // bike moves, and pausing still works.
        Run("tap \"Pause button\"", "wait 0.5", "click \"Middle Text\"", "wait 1");
        Assert.Equal("1_2", Application.loadedLevelName);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused);
        RideOff();
        Assert.True(Host.Object("2. Player").transform.position.x - Find<bikeState>("2. Player").startPosition.x > 1f);
        Run("tap \"Pause button\"");
        Assert.True(GameManager.Instance.isPaused);
        Run("click levelSelectButton", "frames 3");
        Assert.Equal("New Level Select", Application.loadedLevelName);
        NoErrors();
    }
}
