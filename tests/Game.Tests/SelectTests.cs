/*
 * Tests the path from Play through Difficulty Select and New Level Select to a loaded level. Prefs
 * are set before a scene opens; clicks, taps and swipes go through Host, and time passes through
 * Engine frames and seconds. Labels, sliders, sprites, positions and GameManager fields are then
 * checked. OpenWorld opens Difficulty Select, clicks a world tile and gives the level list three
 * frames to load.
 */
using UnityEngine;
using Xunit;

// From Play to a level: "Difficulty Select" (the worlds), "New Level Select" (the list, the cards, the older panels).
public class SelectTests : World
{
    static string Text(string name) { return Find<UILabel>(name).text; }

    static void OpenWorld(string tile)
    {
        Open("Difficulty Select");
        Host.Click(tile);
        Engine.Frames(3);
    }

    [Fact]
    public void Play_OpensTheWorlds_WorldOneOpenTheOthersLockedWithProgressFromPrefs()
    {
        // One completed level and one score challenge make 2 of 120, so the slider is 2/120 (about
        // 0.017) and the label shows 1.67% as 1%.
        PlayerPrefs.SetInt("Level1_1_levelCompleted", 1);
        PlayerPrefs.SetInt("Level1_2_levelScore1", 1);
        Host.Click("Play");
        Engine.Frames(3);
        Assert.Equal("Difficulty Select", Application.loadedLevelName);
        Engine.Seconds(2);

        Assert.Equal("1% COMPLETE", Text("World 1/Percent Complete Text"));
        Assert.Equal(2 / 120f, Find<UISlider>("World 1/Progress Bar").value, 3);
        // World 2 is locked and shows how many challenges remain. World 3 fills its third star
        // sprite and leaves the fourth with no sprite.
        Assert.Equal("13 CHALLENGES TO UNLOCK!", Text("World 2/Percent Complete Text"));
        Assert.Equal("newStar_filled", Find<UISprite>("World 3/Stars/Star 3").spriteName);
        Assert.Null(Find<UISprite>("World 3/Stars/Star 4").spriteName);

        // Clicking locked World 2 leaves the scene as it is. World 1 opens the level select and
        // records Difficulty Select as PreviousScene.
        Host.Click("World 2");
        Assert.Equal("Difficulty Select", Application.loadedLevelName);
        Host.Click("World 1");
        Engine.Frames(2);
        Assert.Equal("New Level Select", Application.loadedLevelName);
        Assert.Equal("Difficulty Select", GameManager.Instance.PreviousScene);
        NoErrors();
    }

    [Fact]
    public void LevelSelect_ListsTheWorld_FirstTapShowsTheCard_SecondTapLoadsTheLevel()
    {
        PlayerPrefs.SetInt("Level1_2_difficulty", 2);
        PlayerPrefs.SetInt("Level1_2_highScore", 4321);
        OpenWorld("World 1");
        // World 1 lists 12 levels. On level 1's card, the Medium tab shows its second challenge as
        // locked.
        Assert.Equal(12, Host.Object("Levels").transform.childCount);
        Assert.Equal("Woods 12", Text("Level Name#12"));
        Assert.Equal("Woods 1", Text("Level Details 1/2. Level Title"));
        Host.Click("Level Details 1/3b. Medium");
        Assert.Equal("Locked!", Text("Level Details 1/6. Challenge2"));

        // The first tap on a level stays in the scene and fills the second card from the level's
        // saved difficulty and high score.
        Host.Click("Wrapper#2");
        Assert.Equal("New Level Select", Application.loadedLevelName);
        // a change of level fills the hidden card and slides it in as the shown one leaves (levelListController.UpdateLevelDetails)
        Assert.Equal("Woods 2", Text("Level Details 2/2. Level Title"));
        Assert.Equal("HIGH SCORE: 4321", Text("Level Details 2/1. High Score"));
        Assert.Equal("score 10000 points", Text("Level Details 2/6. Challenge2"));
        Assert.Equal("Do a tailwhip", Text("Level Details 2/8. Challenge4"));
        // Half a second later the second card sits at Details Middle, while the first still holds
        // Woods 1.
        Engine.Seconds(0.5f);
        Assert.Equal(Host.Object("Details Middle").transform.position, Host.Object("Level Details 2").transform.position);
        Assert.Equal("Woods 1", Text("Level Details 1/2. Level Title"));

        // A second tap on the same level loads it through the Loading Scene. After a second, both
        // identifiers are 1_2, and the current challenges are the same object that
        // ReturnChallengesForLevel gives for 1_2.
        Host.Click("Wrapper#2");
        Assert.Equal("Loading Scene", Application.loadedLevelName);
        NoErrors();
        Engine.Seconds(1);
        Assert.Equal("1_2", Application.loadedLevelName);
        Assert.Equal("1_2", GameManager.Instance.levelIdentifier);
        Assert.Equal("1_2", GameManager.Instance.lastPlayedLevel);
        Assert.Same(GameManager.Instance.ReturnChallengesForLevel("1_2"), GameManager.Instance.currentLevelChallenges);
    }

    [Fact]
    public void LevelSelect_ShowsTheLastPlayedLevelOnlyInItsOwnWorld()
    {
        // With world 2 unlocked and 1_3 played last, world 2 opens on its first level and world 1
        // opens on 1_3.
        PlayerPrefs.SetInt("unlockWorld2", 1);
        OpenWorld("World 1");
        Host.Click("Wrapper#3");
        Host.Click("Wrapper#3");
        Engine.Seconds(1);
        Assert.Equal("1_3", Application.loadedLevelName);

        OpenWorld("World 2");
        Assert.Equal("Canyon 1", Text("Level Details 1/2. Level Title"));
        Assert.Equal("2_1", Find<levelListController>("Levels").currentlySelectedLevel);
        OpenWorld("World 1");
        Assert.Equal("Woods 3", Text("Level Details 1/2. Level Title"));
        NoErrors();
    }

    [Fact]
    public void OlderPanel_PlaysItsLevelUnderItsOwnId()
    {
        Open("New Level Select");
        // The older panel spells its challenge in capitals, and one click loads 1_2 within two
        // frames.
        Assert.Equal("SCORE 5000 POINTS", Text("Level Panel 2/6. Challenge2"));
        Host.Click("Level Panel 2");
        NoErrors();
        Engine.Frames(2);
        Assert.Equal("1_2", Application.loadedLevelName);
        Assert.Equal("1_2", GameManager.Instance.levelIdentifier);
        Assert.Same(GameManager.Instance.ReturnChallengesForLevel("1_2"), GameManager.Instance.currentLevelChallenges);
    }

    [Fact]
    public void Back_LevelSelectToWorldSelectToMainMenu()
    {
        OpenWorld("World 1");
        // Escape on the level select returns to Difficulty Select within three frames; its Back
        // Button then leads to the Main Menu.
        Engine.SetKey(KeyCode.Escape, true);
        Engine.Frame();
        Engine.SetKey(KeyCode.Escape, false);
        Engine.Frames(3);
        Assert.Equal("Difficulty Select", Application.loadedLevelName);

        Host.Execute("tap \"Back Button\"");
        Engine.Frames(2);
        Assert.Equal("Main Menu", Application.loadedLevelName);
        NoErrors();
    }

    [Fact]
    public void Backgrounds_FurthestUnlockedWorld_ThenFadeToTheSwipedAndTheSelectedWorld()
    {
        // With worlds 2 and 3 unlocked, the first background is that of world 3. Swiping -550
        // fades the first sprite to 0 and shows Canyon on the second. Picking World 3 shows Ranch
        // again and sets LevelSelectBackgroundType to 3.
        PlayerPrefs.SetInt("unlockWorld2", 1);
        PlayerPrefs.SetInt("unlockWorld3", 1);
        Open("Difficulty Select");
        Assert.Equal("Ranch Background", Find<UITexture>("Background").mainTexture.name);

        Host.Execute("swipe \"World Panel\" -550");
        Engine.Seconds(1);
        Assert.Equal(0f, Find<UITexture>("Background Sprite").alpha);
        Assert.Equal("Canyon Background", Find<UITexture>("Background Sprite 2").mainTexture.name);

        Host.Click("World 3");
        Engine.Frames(3);
        Assert.Equal("Ranch 1", Text("Level Details 1/2. Level Title"));
        Assert.Equal("Ranch Background", Find<UITexture>("Background Sprite 2").mainTexture.name);
        Assert.Equal(3, GameManager.Instance.LevelSelectBackgroundType);
        NoErrors();
    }
}
