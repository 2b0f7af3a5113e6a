// Riding a normal level: the start, pumping, grinds found from the pegs' contacts, crashes, restart, boost and racer.
using PigeonCoopToolkit.Effects.Trails;
using UnityEngine;
using Xunit;

public class RidingTests : World
{
    // Stands in for a tutorial controller on "Level": counts the "Reset" the restart paths send.
    class ResetProbe : MonoBehaviour
    {
        public int resets;
        void Reset() { resets++; }
    }

    /// <summary>
    /// The '+' form names both wheel controls in one contact command, so both wheels touch down or
    /// lift in the same step.
    /// </summary>
    const string Front = "\"bike_mdl:FrontWheelControl\"", Rear = "\"bike_mdl:RearWheelControl\"", Both = "\"bike_mdl:FrontWheelControl+bike_mdl:RearWheelControl\"";

    /// <summary>
    /// Filled by RideOff. The camera and sign start positions are taken before riding so restart
    /// can be checked against them.
    /// </summary>
    bikeState state;
    Rigidbody body;
    Vector3 cameraStart, signStart;

    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }

    // Opens the level and rides off: pump held on the ground through the hop-on, then let go.
    void RideOff()
    {
        Open("1_1");
        state = Find<bikeState>("2. Player");
        body = Find<Rigidbody>("2. Player");
        cameraStart = Host.Object("Main Camera").transform.position;
        signStart = Host.Object("Sign").transform.position;
        Run("contact " + Front + " on", "contact " + Rear + " on", "press \"Pump button\"", "wait 1.2", "release \"Pump button\"");
    }

    /// <summary>
    /// Sets both pegs' contact with Rail together, since a grind starts and ends with these
    /// contacts.
    /// </summary>
    static void Pegs(bool onRail)
    {
        Collider rail = Find<Collider>("Rail");
        Engine.SetContact(Find<Collider>("Front Peg"), rail, onRail);
        Engine.SetContact(Find<Collider>("Back Peg"), rail, onRail);
    }

    [Fact]
    public void PumpStartsTheBikeWithTheHopOn_ThenPushesItOnTheGroundAndDownInTheAir()
    {
        Open("1_1");
        state = Find<bikeState>("2. Player");
        body = Find<Rigidbody>("2. Player");
        // The first pump on the ground starts the bike: it is active and pedalling, plays hopOn
        // and stays kinematic through the hop-on.
        Run("contact " + Front + " on", "contact " + Rear + " on", "press \"Pump button\"", "frames 2");
        Assert.True(state.isActive && state.isPedalling);
        Assert.Equal("hopOn", Find<Animation>("riderAndBike").currentClip);
        Assert.True(body.isKinematic);

        // After 1.2 s, pedalling gives way to pumping, the bike passes 10 on x and the ground
        // trail emits.
        Run("wait 1.2");
        Assert.True(state.hasPedalled && state.isPumping && !state.isPedalling);
        Assert.True(body.velocity.x > 10);
        Assert.True(Find<SmokeTrail>("Ground Pump Trail").Emit);
        Run("release \"Pump button\"");
        Assert.False(state.isPumping);

        // With the wheels off the ground, pump pushes the bike down: its vertical velocity must be
        // below -13 * 0.5 - 3 = -9.5.
        Run("contact " + Front + " off", "contact " + Rear + " off", "press \"Pump button\"", "wait 0.5");
        Assert.True(state.isPumping && Find<SmokeTrail>("Air Pump Trail").Emit);
        Assert.True(body.velocity.y < -13 * 0.5f - 3);   // faster than falling
        NoErrors();
    }

    [Fact]
    public void AGrindStartsAndEndsWithThePegsOnTheRail_AndIsScoredWithTheLine()
    {
        RideOff();
        // The wheels are lifted for three frames before both pegs touch the rail. The label shows
        // the grind name after a leading space.
        Run("contact " + Front + " off", "contact " + Rear + " off", "frames 3");
        Pegs(true);
        Run("frames 3");
        Assert.True(state.isPegging);
        Assert.Equal(" 50-50", Find<UILabel>("trickList1").text);

        Run("wait 1");
        Pegs(false);
        Run("frames 3");
        Assert.False(state.isPegging || state.isIcepicking || state.isNosepicking);
        // Landing scores the line: a bit over a second on the rail gives from 200 + 2000 = 2200 up
        // to 200 + 2300 = 2500.
        Run("contact " + Front + " on", "contact " + Rear + " on", "frames 3");
        // 2000 / 10 at the start, and 2000 for each second on the rail
        Assert.InRange(int.Parse(Find<UILabel>("levelScore").text), 200 + 2000, 200 + 2000 * 1.15f);
        Assert.Equal(" 50-50", Find<UILabel>("trickList1").text);
        NoErrors();
    }

    [Theory]
    [InlineData("Head", "Rock", false, false, true)]               // layer 13
    [InlineData("SpineLower", "Water", false, false, true)]        // layer 18
    [InlineData("Head", "Rail", false, false, true)]               // layer 9
    [InlineData("Head", "Rail", false, true, false)]               // ... not in glitch mode
    [InlineData("Front Peg Trigger", "Rail", false, false, false)] // a peg on a rail is a grind
    [InlineData("Front Peg Trigger", "Rail", true, false, true)]   // ... unless spinning
    [InlineData("rail_collider", "Rail Stop", false, false, true)] // layer 14
    public void CrashTriggers(string part, string hazard, bool spinning, bool glitchMode, bool crashes)
    {
        // Every row unlocks glitch mode so that glitchModeEnabled alone decides the glitch case.
        // hasCrashed and isRagdoll must both equal crashes.
        PlayerPrefs.SetInt("glitchModeUnlocked", 1);
        PlayerPrefs.SetInt("glitchModeEnabled", glitchMode ? 1 : 0);
        RideOff();
        // Spinning means both wheels lifted and Spin held for five frames before the touch.
        if (spinning) Run("contact " + Front + " off", "contact " + Rear + " off", "press \"Spin button\"", "frames 5");
        Run("touch \"" + part + "\" \"" + hazard + "\" enter", "frames 2");
        Assert.Equal(crashes, state.hasCrashed);
        Assert.Equal(crashes, state.isRagdoll);
        NoErrors();
    }

    [Fact]
    public void ACrashHandsTheRiderToTheRagdollAndShowsTheCrashPanel_RestartPutsEverythingBack()
    {
        RideOff();
        // Added at run time to "Level" to count the Reset that restart sends.
        ResetProbe level = Host.Object("Level").AddComponent<ResetProbe>();
        Transform camera = Host.Object("Main Camera").transform, sign = Host.Object("Sign").transform;
        Run("touch Head Rock enter", "frames 2");
        Assert.True(state.hasCrashed && state.isRagdoll);
        // The crash unparents Rider, disables rider_collider and gives the wheel the "Crash"
        // material. It also counts the first slam and adds one step to the bad-luck achievement.
        Assert.Null(Host.Object("Rider").transform.parent);
        Assert.False(Find<BoxCollider>("rider_collider").enabled);
        Assert.Equal("Crash", Find<SphereCollider>("bike_mdl:FrontWheelControl").material.name);
        Assert.Equal(1, PlayerPrefs.GetInt("numOfSlams"));
        Assert.Contains("PlayGameServices: incrementAchievement " + AchievementManager.BAD_LUCK_ACH_ID + " by 1 (total 1)", log);

        Run("press \"Pump button\"", "wait 0.5");   // the buttons are off: nothing happens
        Assert.True(Find<UIPanel>("Pause Buttons").enabled && Find<UIButton>("restartButtonLarge").isEnabled);
        Assert.NotEqual("", Find<UILabel>("2. Top Text").text);
        // After the crash the camera has moved more than 5 along x and the sign has dropped more
        // than 1.
        Assert.True(camera.position.x > cameraStart.x + 5 && sign.position.y < signStart.y - 1);

        // Restart sends one Reset and clears the crash, active and ragdoll flags. It puts the body
        // back at its start, re-parents Rider under riderAndBike, restores the "Wheel" material,
        // returns the camera within 0.01 and the sign within 0.05, and resets the score.
        Run("click restartButtonLarge", "frames 2");
        Assert.Equal(1, level.resets);
        Assert.False(state.hasCrashed || state.isActive || state.isRagdoll);
        Assert.True((body.position - state.startPosition).magnitude < 0.01f);
        Assert.Equal("riderAndBike", Host.Object("Rider").transform.parent.name);
        Assert.Equal("Wheel", Find<SphereCollider>("bike_mdl:FrontWheelControl").material.name);
        Assert.True((camera.position - cameraStart).magnitude < 0.01f && (sign.position - signStart).magnitude < 0.05f);
        Assert.Equal("0", Find<UILabel>("levelScore").text);

        // The rock contact is ended first so it can be entered again. The second crash brings both
        // the slam count and the achievement total to 2.
        Run("touch Head Rock exit", "wait 0.5", "press \"Pump button\"", "wait 1.2", "release \"Pump button\"", "touch Head Rock enter", "frames 2");
        Assert.Equal(2, PlayerPrefs.GetInt("numOfSlams"));
        Assert.Contains("PlayGameServices: incrementAchievement " + AchievementManager.BAD_LUCK_ACH_ID + " by 1 (total 2)", log);   // one step a slam
        NoErrors();
    }

    // Started with a tap of pump, the bike rolls on until it is slower than 5 (after about 7.7 s); 2.5 s later it
    // crashes as too slow, unless it has crashed or finished by then.
    [Theory]
    [InlineData(null, 1)]
    [InlineData("Head Rock", 1)]
    [InlineData("Finish Frame", 0)]
    public void TooSlowOnTheGroundCrashes_NotAfterAnotherCrashOrTheFinish(string touch, int slams)
    {
        Open("1_1");
        // After a three-frame pump the bike slows below 5 at about 7.7 s, so the too-slow crash is
        // due near 10.2 s. The 9 s wait, the touch and the 3 s wait span that moment. The rock
        // counts its own single slam, and the finish leaves none.
        Run("contact " + Both + " on", "press \"Pump button\"", "frames 3", "release \"Pump button\"", "wait 9");
        if (touch != null) Run("touch " + touch + " enter");
        Run("wait 3");
        Assert.Equal(slams, PlayerPrefs.GetInt("numOfSlams"));
        Assert.Equal(touch == null, Find<UILabel>("2. Top Text").text == "Too slow!");
        NoErrors();
    }

    [Fact]
    public void TheSlowMoZoneHalvesTimeUntilLeft_EnteringAgainAsTimeSpeedsUpSlowsItAgain()
    {
        RideOff();
        // Inside the zone, time runs at 0.5. 0.2 s after leaving it is still easing back (between
        // 0.51 and 0.99), and entering again then brings it back to 0.5. 2 s after the last exit
        // it is back to 1.
        Run("touch \"Slow Mo Zone\" Frame enter", "wait 1.5");
        Assert.Equal(0.5f, Time.timeScale);
        Run("touch \"Slow Mo Zone\" Frame exit", "wait 0.2");
        Assert.InRange(Time.timeScale, 0.51f, 0.99f);
        Run("touch \"Slow Mo Zone\" Frame enter", "wait 3");
        Assert.Equal(0.5f, Time.timeScale);
        Run("touch \"Slow Mo Zone\" Frame exit", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        NoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void BoostAndRacerComeFromQuickLeansOnlyWithTheUnlock(bool unlocked)
    {
        // boostRacerUnlock alone decides whether the leans count. Without it, hasBoosted stays
        // false and the top text stays empty.
        PlayerPrefs.SetInt("boostRacerUnlock", unlocked ? 1 : 0);
        RideOff();
        // a lean forward as the wheels leave the ground: racer
        Run("tilt 0.6", "contact " + Front + " off", "contact " + Rear + " off", "frames 3", "tilt 0");
        Assert.Equal(unlocked, state.hasBoosted);
        Assert.Equal(unlocked ? "RACER!" : "", Find<UILabel>("2. Top Text").text);

        // landed, up the kicker, then a lean back leaving its lip
        Run("contact " + Both + " on", "wait 2", "contact " + Both + " off");
        // "on Kicker" touches both wheels to the kicker, and the backward tilt of -0.6 is held as
        // they leave it.
        Run("contact " + Both + " on Kicker", "wait 0.3", "tilt -0.6", "contact " + Both + " off Kicker", "frames 3", "tilt 0", "wait 2");
        Assert.Equal(unlocked, state.hasBoosted);
        Assert.Equal(unlocked ? "BOOST!" : "", Find<UILabel>("2. Top Text").text);
        NoErrors();
    }
}
