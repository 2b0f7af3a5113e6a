// Tutorials 1-5: tutorial 1's pump messages and its too-soon crash, the trick tutorials' sections, finishing a
// tutorial (its end message, the end buttons, "Tutorial N" marked) and the tutorial buttons.
using UnityEngine;
using Xunit;

public class TutorialTests : World
{
    const string Front = "\"bike_mdl:FrontWheelControl\"", Rear = "\"bike_mdl:RearWheelControl\"";
    const string Ok = "click \"Tutorial Okay Button\"";
    /// <summary>
    /// This is 255, 170, 0 in bytes, the colour the tests expect on crash and end texts.
    /// </summary>
    static readonly Color Orange = new Color(1f, 170f / 255f, 0f);

    static void Run(params string[] lines) { foreach (string line in lines) Host.Execute(line); }
    /// <summary>
    /// Messages are compared by sprite name, not by text.
    /// </summary>
    static string Message() { return Find<UISprite>("Tutorial Text").spriteName; }
    static UILabel TopText() { return Find<UILabel>("2. Top Text"); }
    static bikeState State() { return Find<bikeState>("2. Player"); }

    // Opens a tutorial with the bike waiting on the ground in its first trigger, which shows the first message.
    static void Begin(string scene, string trigger)
    {
        Open(scene);
        Wait(trigger);
    }

    static void Wait(string trigger)
    {
        // Both wheels are grounded before the handlebar enters, so the trigger sees the bike
        // waiting on the ground.
        Run("contact " + Front + " on", "contact " + Rear + " on", "touch \"" + trigger + "\" handlebar_collider enter", "frames 2");
    }

    // A trick tutorial's section: its intro and task at the start trigger, ride off, the jump (what is done in the
    // air), and the landing in the end trigger.
    static void Section(params string[] inAir)
    {
        // Two OKs: the first dismisses the intro, the second the task. Each needs half a second to
        // close.
        Run("touch \"Trick Start\" handlebar_collider enter", "frames 2", Ok, "wait 0.5", Ok, "wait 0.5");
        Run("press \"Pump button\"", "wait 1.5", "release \"Pump button\"", "touch \"Trick Start\" handlebar_collider exit");
        // Both wheels off is the take-off.
        Run("contact " + Front + " off", "contact " + Rear + " off", "frames 3");
        Run(inAir);
        // The landing has to be inside Trick End for the section to be judged.
        Run("contact " + Front + " on", "contact " + Rear + " on", "touch \"Trick End\" handlebar_collider enter", "frames 3");
        Run("touch \"Trick End\" handlebar_collider exit");
    }

    static void Finish() { Run("touch Finish handlebar_collider enter", "wait 0.5"); }

    // Tutorial 1 on from the pump zone's message dismissed to the finish, pump held through the zone.
    static void PlayTutorialOne()
    {
        // Pump is still held when the bike leaves the Pump Zone, so it never counts as let go too
        // soon.
        Run("press \"Pump button\"", "wait 1.5", "touch \"Pump Zone\" handlebar_collider exit", "frames 2");
        Run("touch \"Release Zone\" handlebar_collider enter", "frames 2");
        Assert.Equal("tut_1_2", Message());
        // Pump is let go only inside the Release Zone, after its message is shown.
        Run("release \"Pump button\"", Ok, "wait 0.5", "touch \"Release Zone\" handlebar_collider exit");
        Finish();
    }

    [Fact]
    public void TutorialOne_AsksToHoldPumpAndPauses_SaysWhenToLetGo_AndFinishingEndsIt()
    {
        Begin("tutorial_1", "Pump Zone");
        Assert.Equal("tut_1_1", Message());
        Assert.True(Find<tutorialOneController>("Level").shouldBePumping);
        // A tutorial message pauses the game until it is dismissed.
        Assert.True(Time.timeScale == 0 && GameManager.Instance.isPaused);
        Run(Ok, "wait 0.5");
        Assert.True(Time.timeScale == 1 && !GameManager.Instance.isPaused);

        PlayTutorialOne();
        Assert.False(State().hasCrashed);
        Assert.Equal("tut_1_5", Message());
        Assert.False(Find<Collider>("Tutorial Okay Button").enabled);   // the end message has no OK: the end buttons
        Assert.True(Find<UIPanel>("Pause Buttons").enabled);
        Assert.True(Find<Collider>("nextTutorialButton").enabled && Find<Collider>("restartTutorialButton").enabled);
        Assert.Equal(Orange, Find<UIButton>("nextTutorialButton").defaultColor);
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial 1"));
        NoErrors();
    }

    [Fact]
    public void TutorialOne_LettingGoOfPumpInThePumpZoneCrashes()
    {
        Begin("tutorial_1", "Pump Zone");
        Run(Ok, "wait 0.5", "press \"Pump button\"", "wait 1.5");
        Assert.False(State().hasCrashed);   // held through the hop-on and after
        // The crash comes within 0.7 s of letting go.
        Run("release \"Pump button\"", "wait 0.7");
        Assert.True(State().hasCrashed);
        Assert.Equal("Too soon! keep holding 'pump'.", TopText().text);
        Assert.Equal(Orange, TopText().color);
        Assert.True(Find<Collider>("restartTutorialButton").enabled);
        // A crash leaves the tutorial unmarked.
        Assert.Equal(0, PlayerPrefs.GetInt("Tutorial 1"));
        NoErrors();
    }

    [Fact]
    public void TrickTutorial_EachSectionShowsItsTask_TheTrickDoneShowsTheNext_AndFinishingMarksIt()
    {
        Begin("tutorial_5", "Trick Start");
        Assert.Equal("tut_5_1", Message());
        Assert.NotNull(GameObject.Find("tutorial_rail(Clone)"));
        // Leaving the trigger first lets Section enter it again.
        Run("touch \"Trick Start\" handlebar_collider exit");

        // a 50-50 on the rail
        Section("contact \"Front Peg\" on Rail", "contact \"Back Peg\" on Rail", "wait 0.5",
                "contact \"Front Peg\" off Rail", "contact \"Back Peg\" off Rail", "frames 3");
        Assert.Equal("tut_5_3", Message());
        Assert.False(State().hasCrashed);
        Run(Ok, "frames 3");   // back to the start for section 2
        // Dismissing the message returns the bike to x 0 for the next section.
        Assert.Equal(0f, Host.Object("2. Player").transform.position.x);

        // a manual on the log, which took the rail's place
        Section("contact " + Rear + " on \"Manual Pad\"", "wait 0.5");
        Assert.Null(GameObject.Find("tutorial_rail(Clone)"));
        Assert.NotNull(GameObject.Find("tutorial_log(Clone)"));
        Assert.Equal("tut_5_6", Message());
        Run(Ok, "wait 0.5");

        Finish();
        Assert.Equal("tut_5_8", Message());   // tutorials 1-4 are not all done
        Assert.Equal(1, PlayerPrefs.GetInt("Tutorial 5"));
        Assert.False(Find<UIButton>("nextTutorialButton").isEnabled);   // greyed on the last tutorial
        NoErrors();
    }

    [Fact]
    public void TrickTutorial_EndTriggerCrashesWithTheSectionsMessage_WhenTheTrickWasNotDone()
    {
        Begin("tutorial_3", "Trick Start");
        Run("touch \"Trick Start\" handlebar_collider exit");
        Section("wait 1");   // no table
        // The crash comes within 0.6 s of the failed landing.
        Run("wait 0.6");
        Assert.True(State().hasCrashed);
        Assert.Equal("No table! Push the stick up in the air.", TopText().text);
        Assert.Equal(Orange, TopText().color);
        Assert.Equal(Orange, Find<UIButton>("restartTutorialButton").defaultColor);

        // restart: the bike back at the start, and section 1 again (no checkpoint was reached)
        Run("click restartTutorialButton", "frames 3", "touch \"Trick Start\" handlebar_collider enter", "frames 2");
        Assert.False(State().hasCrashed);
        Assert.Equal("tut_3_1", Message());
        NoErrors();
    }

    [Fact]
    public void TrickTutorial_ATrickFollowedByItsLoopedVersionIsNotTheTrickAsked()
    {
        Begin("tutorial_4", "Trick Start");   // section 1: a double barspin
        trickTutorialController tutorial = Find<trickTutorialController>("Level");
        Run(Ok, "wait 0.5", Ok, "wait 0.5", "press \"Pump button\"", "wait 1.5", "release \"Pump button\"");
        // Holding the stick for 0.8 s is enough for the double asked.
        Run("contact " + Front + " off", "contact " + Rear + " off", "frames 3", "stick 180 1", "wait 0.8");
        Assert.True(tutorial.challengeCompleted);
        Run("wait 0.8", "stick off");   // held on into a triple
        Assert.Equal(" triple barspin", Find<UILabel>("trickList1").text);
        // Looping on into a triple takes back the completion.
        Assert.False(tutorial.challengeCompleted);
        NoErrors();
    }

    [Fact]
    public void TutorialFive_SaysAllTutorialsAreDone_WhenOneToFourAre()
    {
        // These keys are set before the scene opens, so tutorial 5 reads them at the start.
        for (int i = 1; i <= 4; i++) PlayerPrefs.SetInt("Tutorial " + i, 1);   // finished in earlier runs
        Begin("tutorial_5", "Trick Start");
        Run(Ok, "wait 0.5", Ok, "wait 0.5", "press \"Pump button\"", "wait 1.5", "release \"Pump button\"");
        Finish();
        Assert.Equal("tut_5_7", Message());
        NoErrors();
    }

    [Fact]
    public void TutorialButtons_NextAndSkipGoOn_GreyedOnFive_TutorialSelectShowsTheTick()
    {
        Run("frames 1", "click \"Tutorial Button\"", "wait 1", "click \"Tutorial 1\"", "wait 1.5");
        Assert.Equal("tutorial_1", Application.loadedLevelName);
        Wait("Pump Zone");
        Run(Ok, "wait 0.5");
        PlayTutorialOne();
        Run("click nextTutorialButton", "wait 1");
        Assert.Equal("tutorial_2", Application.loadedLevelName);
        // Escape brings up the pause buttons, where skip is.
        Run("key escape down", "key escape up", "frames 3", "click skipTutorialButton", "wait 1");
        Assert.Equal("tutorial_3", Application.loadedLevelName);

        Open("tutorial_5");
        Run("key escape down", "key escape up", "frames 3");
        Assert.False(Find<UIButton>("skipTutorialButton").isEnabled);
        Run("click tutorialSelectButton", "wait 1.5");
        Assert.Equal("Main Menu", Application.loadedLevelName);
        // Only tutorial 1 was finished in this run.
        Assert.True(Find<UISprite>("Tutorial 1/Tick").enabled);
        Assert.False(Find<UISprite>("Tutorial 2/Tick").enabled);
        NoErrors();
    }
}
