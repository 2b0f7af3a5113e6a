/*
 * Tests that drive the Main Menu scene through clicks, simulated keys and frames, then check
 * PlayerPrefs, GameManager and MusicManager fields, component state and the log of platform calls.
 * Prefs are set before the first frame because the menu reads them as it starts: the resolution,
 * the button size, the locked options and the tutorial ticks all follow from what was saved.
 * Labels and buttons show a chosen option in orange and an unchosen one in white. The music tests
 * use the Fading flag and the loaded scene name together to see when the loading scene goes on.
 */
using UnityEngine;
using Xunit;

// The "Main Menu" scene through its own scripts: each test starts the app in it (boot -> Main Menu, first frame to run).
public class MainMenuTests : World
{
    /// <summary>
    /// The colour of a chosen option, compared exactly, so its green must stay at 170/255 (about
    /// 0.667).
    /// </summary>
    static readonly Color orange = new Color(1f, 170f / 255f, 0f, 1f);

    static void Click(string name) { Host.Click(name); }

    /// <summary>
    /// Holds escape down for one frame and up for the next, so code that polls the key frame by
    /// frame sees exactly one press per call.
    /// </summary>
    static void Escape()
    {
        Engine.SetKey("escape", true);
        Engine.Frame();
        Engine.SetKey("escape", false);
        Engine.Frame();
    }

    /// <summary>
    /// True while GameManager fades out the menu music before the next scene goes on.
    /// </summary>
    static bool Fading { get { return GameManager.Instance.menuMusicIsFading; } }

    [Fact]
    public void Start_LowersTheResolution_SkipsSignInWhenAutoLoginIsOff_AndTweensTheLogoAndButtonsIn_AtTheChosenButtonSize()
    {
        // The prefs are written to a temporary file that Host.Start reads as the device's saved
        // prefs, so the boot frame sees them before the menu's first frame.
        string saved = System.IO.Path.GetTempFileName();   // the device's saved prefs, read as the app starts
        Engine.PrefsFile = saved;
        PlayerPrefs.SetInt("graphicsQuality", 1);
        PlayerPrefs.SetInt("autoLogin", 0);
        PlayerPrefs.SetInt("buttonSize", 2);   // medium
        PlayerPrefs.Save();
        // Cleared so the sign-in check below only sees entries written by this start.
        log.Clear();
        Host.Start(saved);   // the boot frame, before the menu's first
        System.IO.File.Delete(saved);
        // With graphicsQuality 1, the 1280x720 screen is lowered to 0.6 of each side: 1280 * 0.6 =
        // 768 and 720 * 0.6 = 432. The size still holds after the menu's first frame.
        Assert.Equal(1280, GameManager.Instance.actualScreenWidth);
        Assert.Equal(720, GameManager.Instance.actualScreenHeight);
        Assert.Equal(768, Screen.width);
        Assert.Equal(432, Screen.height);
        Engine.Frame();
        Assert.Equal(768, Screen.width);
        Assert.DoesNotContain("PlayGameServices: authenticate (signed in)", log);
        // The logo starts at almost zero scale and has tweened to full size within a second.
        Assert.True(Host.Object("Logo").transform.localScale.x < 0.01f);

        Engine.Seconds(1);
        Assert.Equal(Vector3.one, Host.Object("Logo").transform.localScale);
        Assert.Equal(Host.Object("Menu Buttons In").transform.position, Host.Object("Menu Buttons").transform.position);
        // A buttonSize of 2 scales the buttons to 0.75.
        Assert.Equal(new Vector3(0.75f, 0.75f, 0.75f), Host.Object("Buttons").transform.localScale);
        Assert.True(Find<TweenTransform>("Logo").enabled);
        NoErrors();
    }

    [Fact]
    public void Options_SaveTheirPrefsAndColourTheChosenButton_LockedGlitchModeStaysOff_EscapeCloses()
    {
        // One frame lets the menu's start run before anything is clicked.
        Engine.Frame();
        Click("Options Button");
        Engine.Seconds(1);
        Vector3 open = Host.Object("Options").transform.position;
        Assert.Equal(Host.Object("Options In").transform.position, open);

        // LOW keeps the 768 width that is already set, saves 1, colours its own label orange and
        // turns HIGH's label white.
        Click("Graphics - LOW");
        Assert.Equal(768, Screen.width);
        Assert.Equal(1, PlayerPrefs.GetInt("graphicsQuality"));
        Assert.Equal(orange, Find<UILabel>("Graphics - LOW").color);
        Assert.Equal(Color.white, Find<UILabel>("Graphics - HIGH").color);

        // MUTE sets muteToggled and clears sfxAndAudioToggled, zeroes the listener volume and
        // disables the ambience source. Its button shows the choice through defaultColor rather
        // than through a label.
        Click("Audio - MUTE");
        Assert.Equal(1, PlayerPrefs.GetInt("muteToggled"));
        Assert.Equal(0, PlayerPrefs.GetInt("sfxAndAudioToggled"));
        Assert.Equal(0f, AudioListener.volume);
        Assert.False(Find<AudioSource>("Level Music/Ambience").enabled);
        Assert.Equal(orange, Find<UIButton>("Audio - MUTE").defaultColor);

        // Without glitchModeUnlocked, clicking ON saves nothing and the button is disabled.
        Click("Glitch - ON");
        Assert.Equal(0, PlayerPrefs.GetInt("glitchModeEnabled"));
        Assert.False(Find<UIButton>("Glitch - ON").isEnabled);

        Escape();
        Engine.Seconds(1);
        Assert.NotEqual(open, Host.Object("Options").transform.position);
        NoErrors();
    }

    [Fact]
    public void LockedOptionsAreForcedOffAtStart_UnlockedOnesRestoreTheirChoice()
    {
        // glitchModeEnabled is saved as 1 without its unlock, so the first frame resets it to 0.
        // Grinds are unlocked, so their saved choice comes back and ON is shown in orange.
        PlayerPrefs.SetInt("glitchModeEnabled", 1);
        PlayerPrefs.SetInt("advancedGrindsUnlocked", 1);
        PlayerPrefs.SetInt("advancedGrindsEnabled", 1);
        Engine.Frame();
        Assert.Equal(0, PlayerPrefs.GetInt("glitchModeEnabled"));
        Assert.False(Find<UIButton>("Glitch - OFF").isEnabled);
        Assert.Equal(orange, Find<UILabel>("Grinds - ON").color);

        Click("Grinds - OFF");
        Assert.Equal(0, PlayerPrefs.GetInt("advancedGrindsEnabled"));
        Assert.Equal(Color.white, Find<UILabel>("Grinds - ON").color);
        NoErrors();
    }

    [Fact]
    public void CharacterSelect_ScrollsWrapBothWays_AreSaved_AndDressTheModel()
    {
        Engine.Frame();
        SkinnedMeshRenderer rider = Find<SkinnedMeshRenderer>("Rider Model/Rider"), bike = Find<SkinnedMeshRenderer>("Rider Model/Bike");
        // The rider starts as model 1 (BikerA). Scroll Left from 1 wraps to the last model (6 for
        // riders, 10 for bikes), Scroll Right from the last wraps back to 1, and each step is
        // saved to prefs and dresses the model.
        Assert.Equal("BikerA", rider.material.name);
        Click("Characters Button");
        Click("Scroll Left");
        Assert.Equal(6, PlayerPrefs.GetInt("riderModel"));
        Assert.Equal("BikerF", rider.material.name);
        Assert.Equal("Rider F", rider.sharedMesh.name);
        Click("Scroll Right");
        Assert.Equal(1, PlayerPrefs.GetInt("riderModel"));
        Assert.Equal("BikerA", rider.material.name);

        // The Bike button points the scroll arrows at the bike list; scrolling bikes leaves
        // riderModel unchanged.
        Click("Bike button");
        Assert.Equal(orange, Find<UILabel>("Bike button").color);
        Click("Scroll Left");
        Assert.Equal(10, PlayerPrefs.GetInt("bikeModel"));
        Assert.Equal("bike_mat_10", bike.material.name);
        Click("Scroll Right");
        Assert.Equal(1, PlayerPrefs.GetInt("bikeModel"));
        Assert.Equal("bike_mat_1", bike.material.name);
        Assert.Equal(1, PlayerPrefs.GetInt("riderModel"));
        NoErrors();
    }

    [Fact]
    public void TutorialSelect_TicksTheDoneTutorials_AndTutorialNStopsTheMusicAndGoesThroughTheLoadingScene()
    {
        // A saved "Tutorial N" pref ticks that tutorial's sprite on the first frame.
        PlayerPrefs.SetInt("Tutorial 3", 1);
        Engine.Frame();
        Assert.True(Find<UISprite>("Tutorial 3/Tick").enabled);
        Assert.False(Find<UISprite>("Tutorial 2/Tick").enabled);

        // Opening the tutorials marks the player as having played before.
        Click("Tutorial Button");
        Assert.Equal(1, PlayerPrefs.GetInt("hasPlayedBefore"));
        Assert.True(Find<UIPanel>("Tutorial Panel").enabled);
        // Picking a tutorial loads the Loading Scene at once, with levelToLoad set to
        // "tutorial_N", and starts the menu music fade.
        Click("Tutorial 3");
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Assert.Equal("tutorial_3", GameManager.Instance.levelToLoad);
        Assert.True(Fading);
        NoErrors();
    }

    [Fact]
    public void StopMenuMusic_HoldsTheLoadingSceneUntilTheFadeEnds()
    {
        // Two seconds give the menu music time to start, so there is a fade to wait for.
        Engine.Seconds(2);
        Assert.True(MusicManager.Instance.menuMusicIsPlaying);
        Click("Tutorial Button");
        Click("Tutorial 1");
        // After 20 frames the fade is still running and the loading scene waits. After 20 more,
        // the fade has ended, the music is stopped and tutorial_1 is loaded.
        Engine.Frames(20);
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Assert.True(Fading);

        Engine.Frames(20);
        Assert.False(Fading);
        Assert.False(MusicManager.Instance.menuMusicIsPlaying);
        Assert.Equal("tutorial_1", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Play_WithTheMusicOff_GoesThroughTheLoadingSceneToDifficultySelectWithoutWaiting()
    {
        // With sfxToggled set the menu music never starts, so Play needs only one frame in the
        // loading scene to reach Difficulty Select.
        PlayerPrefs.SetInt("sfxToggled", 1);
        Engine.Frame();
        Assert.False(MusicManager.Instance.menuMusicIsPlaying);
        Click("Play");
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        Engine.Frame();
        Assert.Equal("Difficulty Select", Application.loadedLevelName);
        Assert.Equal(1, PlayerPrefs.GetInt("hasPlayedBefore"));
        NoErrors();
    }

    [Fact]
    public void PlayGamesButtons_ShowTheScreensWhenSignedIn_SignInWhenSignedOut()
    {
        // While signed in, Achievements shows its screen, which is the last log entry. After Sign
        // Out its button is hidden, the first Leaderboards click signs in, and only the second
        // shows the leaderboards.
        Engine.Frame();
        Click("Achievements");
        Assert.Equal("PlayGameServices: showAchievements", log[log.Count - 1]);

        Click("Options Button");
        Click("GPGS Sign Out");
        Assert.False(Host.Object("GPGS Sign Out").activeSelf);
        Click("Leaderboards");
        Assert.Equal("PlayGameServices: authenticate (signed in)", log[log.Count - 1]);
        Click("Leaderboards");
        Assert.Equal("PlayGameServices: showLeaderboards", log[log.Count - 1]);
        NoErrors();
    }

    [Fact]
    public void BackButton_FirstPressToasts_SecondWithinTwoSecondsQuits_NothingWhileMoreGamesIsOpen()
    {
        const string toast = "EtceteraAndroid: showToast \"tap back again to exit\" (short)";
        Engine.Frame();
        // While the more-games view is open, escape neither toasts nor quits.
        MoreGamesButton.IsMoreGamesOpen = true;
        Escape();
        Assert.DoesNotContain(toast, log);

        MoreGamesButton.IsMoreGamesOpen = false;
        // The first press toasts. After 2.5 s the two-second window has passed, so the next press
        // toasts again instead of quitting. One second after that, a press inside the window
        // requests quit.
        Escape();
        Assert.Single(log.FindAll(l => l == toast));
        Engine.Seconds(2.5f);
        Escape();
        Assert.Equal(2, log.FindAll(l => l == toast).Count);
        Assert.False(Application.quitRequested);
        Engine.Seconds(1);
        Escape();
        Assert.True(Application.quitRequested);
        NoErrors();
    }
}
