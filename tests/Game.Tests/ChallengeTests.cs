// Finishing levels: the challenges as they happen, the end of the level and its card, high scores, unlocks,
// achievements and leaderboards. Levels are played from the level select (which names the level being played).
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test plays level 1_1 through scripted lines and checks saved PlayerPrefs keys, log lines
/// and on-screen texts. Top texts are recorded only while Watch runs, so a message that shows and
/// clears during Run or Engine.Seconds never reaches topTexts.
/// </summary>
public class ChallengeTests : World
{
    /// <summary>
    /// The names keep their quotes so they can be spliced straight into Run's command strings.
    /// </summary>
    const string Front = "\"bike_mdl:FrontWheelControl\"", Rear = "\"bike_mdl:RearWheelControl\"";

    /// <summary>
    /// Holds the top texts in the order seen. A text equal to the last entry is not added again,
    /// but one that comes back after a different text is.
    /// </summary>
    readonly List<string> topTexts = new List<string>();

    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }

    static string Text(string name) { return Find<UILabel>(name).text; }

    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    // Runs frames, noting each new top text.
    void Watch(float seconds, System.Action each = null)
    {
        // Runs about seconds / FrameDuration frames; summing floats can add one more frame.
        for (float t = 0; t < seconds; t += Engine.FrameDuration)
        {
            Engine.Frame();
            // The callback runs after each frame and before the top text is read, so it sees the
            // same frame's state.
            if (each != null) each();
            string text = Text("2. Top Text");
            // An empty label is skipped, so gaps between messages leave no entries and only
            // changes are kept.
            if (text != "" && (topTexts.Count == 0 || topTexts[topTexts.Count - 1] != text)) topTexts.Add(text);
        }
    }

    // Level 1_1 from the level select, ridden off with the pump held.
    void Play()
    {
        Open("New Level Select");
        Host.Click("Wrapper#1");
        Engine.Seconds(1);
        RideOff();
    }

    /// <summary>
    /// Both wheel contacts are turned on before the pump, and the pump is held for 1.2 s, then let
    /// go.
    /// </summary>
    void RideOff() { Run("contact " + Front + " on", "contact " + Rear + " on", "press \"Pump button\"", "wait 1.2", "release \"Pump button\""); }

    // One jump with a trick held (90: table, 45: old school, -45: can-can; alt: the other set), landed and pumped on.
    void Jump(int angle = 90, bool alt = false)
    {
        // Both contacts go off first, so the stick input comes while the bike is off the ground.
        Run("contact " + Front + " off", "contact " + Rear + " off");
        // The alt tap comes before the stick, so the stick picks a trick from the other set.
        if (alt) Run("tap \"Alt trick Button\"");
        // Either way the bike spends 1.8 s in the air: 0.7 + 1.1 with alt, 0.9 + 0.9 without. Only
        // the split between holding the stick and waiting changes.
        Run("stick " + angle + " 1", alt ? "wait 0.7" : "wait 0.9", "stick off", alt ? "wait 1.1" : "wait 0.9",
            "contact " + Front + " on", "contact " + Rear + " on", "press \"Pump button\"");
        // The pump stays held through a 3 s watch, so the messages after landing are recorded.
        Watch(3);
        Run("release \"Pump button\"");
    }

    // Through the finish with a wheel down, and out of it.
    void Finish()
    {
        // Four frames pass between entering and leaving the finish.
        Run("touch Finish " + Front + " enter", "frames 4", "touch Finish " + Front + " exit");
        Watch(1);
    }

    /// <summary>
    /// Restart clicks the button, waits half a second, then rides off again with the pump, like
    /// Play.
    /// </summary>
    void Restart() { Run("click restartButtonLarge", "wait 0.5"); RideOff(); }

    [Fact]
    public void ChallengesInARun_EachSaysSoAsItHappens()
    {
        Play();
        Jump();
        // A single 90-degree table jump meets both the target trick and the trick score
        // challenges, in that order.
        Assert.Equal(new[] { "Target trick nailed!", "Trick score smashed!" }, topTexts);
        Jump();
        // The level score challenge is met only after a second jump.
        Assert.Equal("Level score destroyed!", topTexts.Last());
        Assert.Equal(0, Pref("Level1_1_targetTrick1"));   // saved only at the finish
        NoErrors();
    }

    [Theory]
    [InlineData(1, "Medium challenges unlocked!")]
    [InlineData(2, "Hard challenges unlocked!")]
    public void Finish_SavesTheChallengesMet_RaisesTheLevelWhenAllFourAreMet_AndTheCardCountsUpAndLightsTheDots(int difficulty, string message)
    {
        // For difficulty 2, every easy key and two medium keys are already 1. This run completes
        // the medium set, so the card moves to hard.
        if (difficulty == 2)
            foreach (string key in new[] { "levelCompleted", "levelScore1", "trickScore1", "targetTrick1", "levelScore2", "targetTrick2" })
                PlayerPrefs.SetInt("Level1_1_" + key, 1);
        PlayerPrefs.SetInt("Level1_1_difficulty", difficulty);
        Play();
        Jump();
        Jump();
        // The score is read before the finish; the card has to count up to this value.
        int final = int.Parse(Text("levelScore")), shown;
        var counted = new List<int>();
        bool allLit = false;
        // The finish is written out here instead of calling Finish(), so the counting watch starts
        // right after the wheel leaves.
        Run("touch Finish " + Front + " enter", "frames 4", "touch Finish " + Front + " exit");
        Watch(4, () =>
        {
            // Becomes true once any single frame has all four dots lit, and stays true after that.
            allLit |= Enumerable.Range(1, 4).All(n => Find<UISprite>("Challenge_Sprite_" + n + "_dot").enabled);
            // Only numeric, changed values are kept, which gives the sequence the card counted
            // through.
            if (int.TryParse(Text("2a. Level Score"), out shown) && (counted.Count == 0 || counted.Last() != shown)) counted.Add(shown);
        });
        foreach (string key in new[] { "levelCompleted", "levelScore" + difficulty, "trickScore" + difficulty, "targetTrick" + difficulty })
            Assert.Equal(1, Pref("Level1_1_" + key));
        // The saved difficulty goes up by exactly one, for example 2 becomes 3.
        Assert.Equal(difficulty + 1, Pref("Level1_1_difficulty"));

        Assert.Equal(0, counted[0]);
        Assert.Equal(final, counted.Last());
        // More than ten distinct values shows the score counted up in steps rather than jumping to
        // its total.
        Assert.True(counted.Count > 10);
        Assert.True(allLit);
        Assert.Contains(message, topTexts);
        Assert.False(Find<UISprite>("Challenge_Sprite_2_dot").enabled);   // the card moved on to the next difficulty
        NoErrors();
    }

    [Theory]
    [InlineData("", true)]
    [InlineData("glitchModeEnabled", false)]
    [InlineData("advancedGrindsEnabled", false)]
    public void HighScore_ABetterScoreIsSavedAndSubmitted_NotALowerOne_NorAnyInGlitchModeOrWithAdvancedGrinds(string option, bool counts)
    {
        if (option != "") PlayerPrefs.SetInt(option.Replace("Enabled", "Unlocked"), 1);   // else the menu turns it off
        if (option != "") PlayerPrefs.SetInt(option, 1);
        Play();
        Jump();
        Jump();
        Finish();
        int score = int.Parse(Text("levelScore"));
        // With glitch mode or advanced grinds on, the saved high score stays 0.
        Assert.Equal(counts ? score : 0, Pref("Level1_1_highScore"));
        Assert.Equal(counts, log.Contains("PlayGameServices: submitScore LB_1_1 " + score));
        Watch(4);
        Assert.Equal(counts, topTexts.Contains("New high score!"));
        Assert.Equal("HIGH SCORE: " + (counts ? score : 0), Text("1. High Score"));

        // The texts are cleared so the second run's messages are checked on their own.
        topTexts.Clear();
        Restart();
        // One jump scores lower than the first run's two, so nothing new is saved or submitted.
        // The submit count stays 1, or 0 in the modes that don't count.
        Jump();
        Finish();
        Watch(4);
        Assert.Equal(counts ? score : 0, Pref("Level1_1_highScore"));
        Assert.Equal(counts ? 1 : 0, log.Count(l => l.StartsWith("PlayGameServices: submitScore")));
        Assert.DoesNotContain("New high score!", topTexts);
        NoErrors();
    }

    [Fact]
    public void Unlock_ReachingItsCountSetsItsFlagOnce_ShowsHowManyToTheNext_AndOkGoesOnToTheEndPanel()
    {
        // a saved game with 11 challenges met on levels 1_2 to 1_4
        foreach (string level in new[] { "1_2", "1_3", "1_4" })
            foreach (string key in new[] { "levelCompleted", "levelScore1", "trickScore1", "targetTrick1" }.Take(level == "1_4" ? 3 : 4))
                PlayerPrefs.SetInt("Level" + level + "_" + key, 1);
        // Levels 1_2 and 1_3 give 4 challenges each and 1_4 gives 3, for 11 in total. So 4 more
        // are needed, which this run's four challenges provide.
        Assert.Equal(4, GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld2"));
        Play();
        Jump();
        Jump();
        Finish();
        Assert.Equal(1, Pref("unlockWorld2"));
        Assert.True(Find<UIPanel>("Unlock Panel").enabled);
        Assert.Equal("Canyon unlocked!", Text("Unlock Title"));
        // After this unlock the next one is 15 challenges away.
        Assert.Equal("World 2 is open.\n\n15 challenges til next unlock! ", Text("Unlock Details"));
        Assert.False(Find<UIPanel>("Pause Buttons").enabled);

        // OK hides the unlock panel and shows the pause buttons and the middle text.
        Run("click \"Unlock OK Button\"", "wait 1");
        Assert.False(Find<UIPanel>("Unlock Panel").enabled);
        Assert.True(Find<UIPanel>("Pause Buttons").enabled && Find<UIPanel>("Middle Text").enabled);
        Assert.Equal(0, GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld2"));   // this run's challenges saved

        Restart();
        Jump();
        Finish();
        Assert.False(Find<UIPanel>("Unlock Panel").enabled);
        Assert.True(Find<UIPanel>("Pause Buttons").enabled);
        // Across both runs the unlock is logged only once.
        Assert.Single(log, "Unlock Name: unlockWorld2");
        NoErrors();
    }

    [Fact]
    public void Achievements_RunsAdvanceLegsAndWheels_CleanFinishesCountTowardCatfishUntilACrash_TrickRunsAreReportedAtTheEnd()
    {
        Play();
        // A finish without any jump still advances both run achievements.
        Finish();
        Assert.Contains("PlayGameServices: incrementAchievement ACH_LEGS by 1 (total 1)", log);
        Assert.Contains("PlayGameServices: incrementAchievement ACH_WHEELS by 1 (total 1)", log);
        Assert.Equal(1, Pref("levelsCompletedWithoutCrashing"));
        Assert.Equal(1, Pref("1_1_finished_without_crashing"));

        Restart();
        // The head touching the rock counts as a crash and sets both no-crash counters back to 0.
        Run("touch Head Rock enter", "frames 2", "touch Head Rock exit");
        Assert.Equal(0, Pref("levelsCompletedWithoutCrashing"));
        Assert.Equal(0, Pref("1_1_finished_without_crashing"));

        // old school, can-can and no foot can-can in one run
        Restart();
        Jump(45);
        Jump(-45);
        Jump(-45, true);
        // The trick-run achievement is reported only at the finish, not when the third trick
        // lands.
        Assert.DoesNotContain("Achievement: Old Timer", log);
        Finish();
        Assert.Contains("Achievement: Old Timer", log);
        Assert.Contains("PlayGameServices: unlockAchievement ACH_OLD_TIMER", log);
        // Two finishes so far: the first run and this one. The crashed run never reached the
        // finish.
        Assert.Equal(2, Pref("numRunsCompleted"));
        Assert.Contains("PlayGameServices: incrementAchievement ACH_LEGS by 1 (total 2)", log);   // one step a run
        // The counter restarts at 1 after the crash reset.
        Assert.Equal(1, Pref("levelsCompletedWithoutCrashing"));
        NoErrors();
    }

    [Theory]
    [InlineData(49, true)]
    [InlineData(48, false)]
    public void Catfish_UnlocksAtFiftyDifferentLevelsFinishedWithoutCrashing(int before, bool unlocks)
    {
        PlayerPrefs.SetInt("levelsCompletedWithoutCrashing", before);
        Play();
        Finish();
        // 49 + 1 reaches fifty and unlocks; 48 + 1 = 49 does not.
        Assert.Equal(unlocks, log.Contains("PlayGameServices: unlockAchievement ACH_CATFISH"));
        Assert.Equal(unlocks ? 1 : 0, Pref("catfish_challenge_completed"));
        Restart();
        Finish();   // the same level again does not count
        // A second clean finish of the same level leaves the count at before + 1.
        Assert.Equal(before + 1, Pref("levelsCompletedWithoutCrashing"));
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void EndCardHighScore_ShowsTheLevelsBoardWhenSignedIn_OrAsksToSignIn(bool signedIn)
    {
        Play();
        Finish();
        Engine.Seconds(1);
        // Sign-out happens after the end card is up, just before the button is clicked.
        if (!signedIn) PlayGameServices.signOut();
        Host.Click("0. High score button");
        Assert.Equal(signedIn, log.Contains("PlayGameServices: showLeaderboard LB_1_1 AllTime"));
        // Without sign-in, the last log line is the authenticate call instead of the leaderboard.
        Assert.Equal(signedIn ? "PlayGameServices: showLeaderboard LB_1_1 AllTime" : "PlayGameServices: authenticate (signed in)", log.Last());
        Watch(1);
        Assert.Equal(!signedIn, topTexts.Contains("Enable Play Services to check out the leaderboards!"));
        NoErrors();
    }
}
