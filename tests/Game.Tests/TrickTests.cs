// Tricks and score in a level: the stick's tricks and loops, spins and flips, grinds and manuals, the trick HUD,
// the help overlay, and the trick-run achievements judged at the end of each line.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test gets a fresh instance, so the base constructor starts the host again and gives it an
/// empty log; the helpers below only send command lines to that host.
/// </summary>
public class TrickTests : World
{
    /// <summary>
    /// Both joins the two wheel controls with "+", so one contact command grounds or lifts both
    /// wheels together.
    /// </summary>
    const string Front = "\"bike_mdl:FrontWheelControl\"", Both = "bike_mdl:FrontWheelControl+bike_mdl:RearWheelControl";

    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }
    static string Text(string name) { return Find<UILabel>(name).text; }
    /// <summary>
    /// Takes the first space-separated field, so "3900 x1.2" reads as 3900; int.Parse throws on an
    /// empty label, so call this only while a line is on the HUD.
    /// </summary>
    static int Score() { return int.Parse(Text("scoreText").Split(' ')[0]); }

    // Opens a level and rides off: pump held on the ground through the hop-on, then let go.
    static void RideOff(string level = "1_1")
    {
        Open(level);
        // The wheels must be on the ground before the pump press, or the hop-on is not ridden from
        // the ground.
        Run("contact " + Both + " on", "press \"Pump button\"", "wait 1.2", "release \"Pump button\"");
    }

    // Off the ground (or up the kicker and off its lip), in the air once bikeState has seen it.
    static void TakeOff(bool kicker = false)
    {
        Run("contact " + Both + " off");
        // The bike is on the kicker for 0.3 s and then leaves its lip.
        if (kicker) Run("contact " + Both + " on Kicker", "wait 0.3", "contact " + Both + " off Kicker");
        Run("frames 2");
    }

    /// <summary>
    /// A stick direction (such as "45", "180" or "-45") at full value for two frames, then let go,
    /// logs one trick without looping it.
    /// </summary>
    static void Trick(string stick) { Run("stick " + stick + " 1", "frames 2", "stick off"); }

    // Until the tricks' end animations are over (landing mid-trick is a crash), at most 3 s.
    static void TricksEnd() { for (int i = 0; i < 180 && Find<bikeState>("2. Player").isTricking; i++) Engine.Frame(); }

    static void Land()
    {
        // This must run before the wheels touch down; the three frames after the contact let the
        // landing be counted.
        TricksEnd();
        Run("contact " + Both + " on", "frames 3");
    }

    /// <summary>
    /// The part is quoted here, so callers pass bare names.
    /// </summary>
    static void OnRail(string part, bool on) { Run("contact \"" + part + "\" " + (on ? "on" : "off") + " Rail"); }

    [Fact]
    public void TwoTricksInOneJumpMakeALineWithAMultiplier_LandingAddsItToTheLevelScore_ARepeatIsWorthLess()
    {
        RideOff();
        TakeOff(true);
        Trick("45");
        int first = Score();
        // The second trick comes after the first one's animation has had time to end.
        Run("wait 1.1");
        Trick("180");
        TricksEnd();
        Assert.Equal(" old school to barspin", Text("trickList1"));
        Assert.EndsWith(" x1.2", Text("scoreText"));
        int line = Score();
        Land();
        // The HUD shows the line score truncated, so the banked score lies between line × 1.2 and
        // (line + 1) × 1.2; for a line of 3900 that is 4680 to 4681.
        Assert.InRange(int.Parse(Text("levelScore")), (int)(line * 1.2f), (int)((line + 1) * 1.2f));
        Assert.False(Find<bikeState>("2. Player").hasCrashed);

        TakeOff();
        Trick("45");
        Assert.InRange(Score(), 1, first - 150);   // 1900 / 1.1 the second time
        NoErrors();
    }

    [Fact]
    public void HoldingABarspinLoopsIt_DoubleTripleQuad()
    {
        RideOff();
        TakeOff();
        // The stick stays held, so the barspin keeps looping.
        Run("stick 180 1", "wait 1");
        Assert.Equal(" double barspin", Text("trickList1"));
        Run("wait 0.7");
        Assert.Equal(" triple barspin", Text("trickList1"));
        Assert.Equal("4500", Text("scoreText"));   // 2000 + 1500 + 1000, one trick: no multiplier
        Run("wait 0.7");
        Assert.Equal(" quad barspin", Text("trickList1"));
        NoErrors();
    }

    [Fact]
    public void TheSpinButtonPast90LogsA360_LandingStraightScoresIt_AFullTurnBackIsABackflip()
    {
        RideOff();
        TakeOff();
        Run("press \"Spin button\"");
        // With spin held, the 90 stick is logged as a 360 table and not a plain table.
        Trick("90");
        Run("wait 0.5", "release \"Spin button\"", "wait 0.5");
        Assert.Equal(" 360 table", Text("trickList1"));
        Assert.EndsWith(" x1.2", Text("scoreText"));
        Land();
        Assert.True(int.Parse(Text("levelScore")) > 2000 + 1.2f * 3300 * 0.5f);   // the table, and 3300 a second of spin
        Assert.False(Find<bikeState>("2. Player").hasCrashed);

        Run("wait 0.5");
        TakeOff();
        // Tilting back for 1.4 s turns the bike a full turn; the label keeps a trailing space.
        Run("tilt -1", "wait 1.4", "tilt 0");
        Assert.Equal(" backflip ", Text("trickList1"));
        NoErrors();
    }

    [Theory]
    [InlineData(false, " icepick", " toothpick", 3000)]
    [InlineData(true, " feeble", " smith", 3500)]   // the back peg with the front wheel on the rail
    public void ThePegsOnTheRailStartTheirGrind_FeebleAndSmithOnlyWithAdvancedGrinds_ScoredByTime(bool advanced, string backPeg, string frontPeg, int value)
    {
        // Advanced grinds count only when both flags are set.
        PlayerPrefs.SetInt("advancedGrindsUnlocked", advanced ? 1 : 0);
        PlayerPrefs.SetInt("advancedGrindsEnabled", advanced ? 1 : 0);
        RideOff();
        TakeOff();
        OnRail("bike_mdl:FrontWheelControl", true);
        OnRail("Back Peg", true);
        Run("wait 1");
        Assert.Equal(backPeg, Text("trickList1"));
        // The score is a tenth of the grind's value at its start, plus about one second of its
        // value; for 3000 that is 3150 to 3600.
        Assert.InRange(Score(), value / 10 + value * 0.95f, value / 10 + value * 1.1f);
        OnRail("Back Peg", false);
        OnRail("bike_mdl:FrontWheelControl", false);
        // The rear wheel replaces the front one on the rail and the front peg takes over, which
        // logs a second grind joined by "to".
        OnRail("bike_mdl:RearWheelControl", true);
        OnRail("Front Peg", true);
        Run("frames 3");
        Assert.Equal(backPeg + " to" + frontPeg, Text("trickList1"));
        NoErrors();
    }

    [Theory]
    [InlineData("1_1", " manual")]
    [InlineData("tutorial_4", "")]   // no manuals in tutorials 1 to 4
    public void AWheelieStartsAManual_ScoredByTime(string level, string text)
    {
        RideOff(level);
        // Lifting only the front wheel while riding makes the wheelie.
        Run("contact " + Front + " off", "wait 1");
        Assert.Equal(text, Text("trickList1"));
        Run("contact " + Front + " on", "frames 3");
        // The range is 150 at the start plus 0.7 to 1.05 seconds' worth of 1500, that is 1200 to
        // 1725.
        if (text != "") Assert.InRange(int.Parse(Text("levelScore")), 150 + 1500 * 0.7f, 150 + 1500 * 1.05f);
        NoErrors();
    }

    [Fact]
    public void AManualHeldStandingStill_IsNotScoredForItsTime()
    {
        Open("1_1");
        // Nothing rides off here, so the bike stands still while the rear wheel is on the ground.
        Run("contact \"bike_mdl:RearWheelControl\" on", "wait 1");
        Assert.Equal(" manual", Text("trickList1"));
        Assert.Equal(150, Score());   // a tenth of the manual's 1500 at its start, nothing for the second held
        NoErrors();
    }

    [Fact]
    public void TheHudTrimsALongLineToItsLastTwoLines_ShowsTheMultiplier_AndClearsTheScoreASecondAfterLanding()
    {
        RideOff();
        TakeOff();
        // Seven short toothpicks: the HUD keeps only the last four names behind "...", and the
        // multiplier grows by 0.2 a trick after the first (1 + 0.2 × 6 = 2.2).
        for (int i = 0; i < 7; i++) { OnRail("Front Peg", true); Run("frames 10"); OnRail("Front Peg", false); Run("frames 5"); }
        Assert.Equal("... toothpick to toothpick to toothpick to toothpick", Text("trickList1"));
        Assert.EndsWith(" x2.2", Text("scoreText"));
        int line = Score();
        Land();
        Assert.InRange(int.Parse(Text("levelScore")), (int)(line * 2.2f), (int)((line + 1) * 2.2f));
        // The score is still shown at 0.9 s and gone by 1.1 s.
        Run("wait 0.9");
        Assert.NotEqual("", Text("scoreText"));
        Run("wait 0.2");
        Assert.Equal("", Text("scoreText"));
        NoErrors();
    }

    [Fact]
    public void TheHelpButtonPausesOnTheHowTo_ItsDismissButtonResumes()
    {
        RideOff();
        Transform player = Host.Object("2. Player").transform;
        Run("tap \"Help Button\"");
        Assert.Equal(0, Time.timeScale);
        Assert.True(GameManager.Instance.isPaused && Find<UIPanel>("Trick Display Panel").enabled);
        float x = player.position.x;
        Run("wait 1");
        // While paused, the bike does not move during a one-second wait.
        Assert.Equal(x, player.position.x);
        Assert.Equal(Vector3.zero, Host.Object("Trick How To Sprite").transform.localPosition);

        Run("click \"Trick How To Dismiss\"", "wait 0.5");
        Assert.Equal(1, Time.timeScale);
        Assert.False(GameManager.Instance.isPaused || Find<UIPanel>("Trick Display Panel").enabled);
        // After resuming, the bike moves on by more than one unit.
        Assert.True(player.position.x > x + 1);
        Assert.True(Find<BoxCollider>("Sprite (pump_button)").enabled);
        NoErrors();
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void OldTimersThreeTricksInOneRunUnlockItAtTheFinish_ARestartInBetweenForgetsThem(bool restart)
    {
        RideOff();
        foreach (string trick in new[] { "45", "-45", "alt" })
        {
            // A restart needs a fresh hop-on before the third jump.
            if (trick == "alt" && restart) Run("tap \"Restart button\"", "frames 3", "press \"Pump button\"", "wait 1.2", "release \"Pump button\"");
            TakeOff();
            // The alt button turns the -45 stick into the no foot can-can.
            if (trick == "alt") Run("tap \"Alt trick Button\"");
            Trick(trick == "alt" ? "-45" : trick);
            Land();
            Run("wait 0.5");
        }
        Assert.Equal(" no foot can-can", Text("trickList1"));
        Run("touch Finish Frame enter", "wait 1");
        // The achievement is unlocked only when all three tricks are in one run without a restart.
        Assert.Equal(!restart, log.Contains("PlayGameServices: unlockAchievement ACH_OLD_TIMER"));
        // This achievement grows by exactly one at the finish whether or not there was a restart.
        Assert.Contains("PlayGameServices: incrementAchievement " + AchievementManager.LEGS_ACH_ID + " by 1 (total 1)", log);
        NoErrors();
    }
}
