/*
 * Turns stick, spin and pump input into trick scoring and rider animation, working through a
 * bikeState, inputManager and ScoreController on the same object. Update calls TrickControl, which
 * maps the stick angle to one of eight tricks for each modifier state and calls DoTrick. It then
 * calls DoSpins, ManualControl and GrindControl, while FixedUpdate logs completed spins. Tricks
 * play as start, middle and end clips on the riderAndBike object. Short coroutines clear
 * in-progress flags just before each clip ends, so the next segment can be queued. SetupTricks
 * must run in Start first, since every path reads the Trick fields.
 */
using UnityEngine;
using System.Collections;


public class trickController : MonoBehaviour {
    
    /// <summary>
    /// Assigned in SetupTricks during Start, which replaces any inspector values for the fields it
    /// sets.
    /// </summary>
    public Trick barspin, doublebarspin, triplebarspin, quadbarspin, insanebarspin, tailwhip, doubletailwhip, tripletailwhip, quadtailwhip, insanetailwhip, decade,
                 doubledecade, tripledecade, quaddecade, insanedecade, bikeflip, doublebikeflip, triplebikeflip, quadbikeflip, insanebikeflip, turndown,
                 onefootcan, table, onehandtable, supermanseat, toboggan, cannonball, oldschool, suicide, nofootcan, nothing, threesixty, backflip, frontflip,
                 manual, nosemanual, icepick, toothpick, pegger, feeble, smith, xup, motowhip, cliffhanger;
    /// <summary>
    /// The trick whose clips are playing; for loop tricks it stays the base trick while scoring
    /// moves to its Double, Triple and later variants.
    /// </summary>
    private Trick currentTrick;
    /// <summary>
    /// Picked from the stick angle each frame; kept from the previous frame when the angle is
    /// exactly 0.
    /// </summary>
    private Trick nextTrick;
    /// <summary>
    /// Spin speed cap; integer division makes the half-speed threshold in DoSpins 350.
    /// </summary>
    private static int maxSpinSpeed = 700;
    /// <summary>
    /// Added per 60 fps frame up to 350, then divided by 1.5 (about 5.33) between 350 and 700.
    /// </summary>
    private static float spinAcceleration = 8;
    /// <summary>
    /// Holds 1 after a start clip and is incremented before each middle clip, so GetLoopedTrick
    /// first sees 2.
    /// </summary>
    private int numTrickLoops = 1;
    /// <summary>
    /// True while a holdable trick's start or end clip plays, so the end clip isn't queued again on
    /// every frame.
    /// </summary>
    private bool normAnimInProgress;
    /// <summary>
    /// True while a loop trick's start or end clip plays; both the middle branch and the end branch
    /// wait for it to clear.
    /// </summary>
    private bool loopAnimInProgress;
    /// <summary>
    /// True while a middle clip plays, so each middle clip adds only one loop.
    /// </summary>
    private bool trickLoopInProgress;
    private bool manualsEnabled = true;
    /// <summary>
    /// False from the moment a trick starts until TrickControl sees the stick released; while
    /// false, a held loop trick keeps adding middle loops.
    /// </summary>
    private bool joystickHasBeenZero = true;
    /// <summary>
    /// Set once a spin has been sent to StartSpin, so each rotation is scored a single time.
    /// </summary>
    private bool spinLogged;
    /// <summary>
    /// Set when yaw passes the 80 to 280 degree band; a spin only scores after that.
    /// </summary>
    private bool spunOver90;
    /// <summary>
    /// Found by the name Level in Start and sent ReportTrick messages during tutorials.
    /// </summary>
    private GameObject LevelGO;
    private bool trickModifier;
    /// <summary>
    /// These latches make StartManual or StartGrind fire once on entry and EndGrind fire once on
    /// exit, instead of every frame.
    /// </summary>
    private bool manualStarted;
    private bool peggerStarted;
    private bool icepickStarted;
    private bool nosepickStarted;
    private bool feebleStarted;
    private bool smithStarted;
    /// <summary>
    /// Set when a spin begins and cleared once yaw passes 80 degrees off straight. While it is set,
    /// the near-zero stop and the auto-straightening in DoSpins leave the new spin alone.
    /// </summary>
    private bool rotateJustBeenTapped;
    /// <summary>
    /// Latch so CrashCurrentLine runs once per crash.
    /// </summary>
    private bool crashLogged;
    
    //Controllers
    private GameObject bike;
    /// <summary>
    /// Fetched from this same GameObject in Start, so inputManager, bikeState and ScoreController
    /// must sit beside this component.
    /// </summary>
    private ScoreController scoreController;
    private inputManager inputManager;
	private bikeState bikeState;


    /// <summary>
    /// Read from PlayerPrefs in Start; when on, a spin may begin while a pedal is not in the air.
    /// </summary>
    private bool glitchModeEnabled;

    /// <summary>
    /// When true, recognised trick ids go to the Level object's ReportTrick handler.
    /// DontRequireReceiver lets levels without that handler ignore the message.
    /// </summary>
    public bool shouldReportTricksForTutorials {
        get;
        set;
    }

    /// <summary>
    /// Builds the tricks with ids 1 to 43. Several ids are tested by number elsewhere in this class
    /// (1, 2, 4 to 6, 9, 10, 15, 16, 24, 29, 34, 39), so renumbering needs matching changes.
    /// </summary>
    void SetupTricks() {
        // The spin, flips, grinds and manuals have no clips played from here. They are scored
        // through LogSpins, LogBackflip, LogFrontflip, ManualControl and GrindControl.
        threesixty = new Trick(1,  "360",              "NULL",                  true, false, 0,    1.7f, 1.7f, 0f,   TrickType.Air);

        backflip =   new Trick(2,  "Backflip",         "NULL",                  true, false, 2500, 1.7f, 1.7f, 0f,   TrickType.Air);
        frontflip =  new Trick(3,  "Frontflip",        "NULL",                  true, false, 4000, 1.7f, 1.7f, 0f,   TrickType.Air);

        icepick =    new Trick(4,  "Icepick",          "NULL",                  true, false, 3000, 1.7f, 1.7f, 0f,   TrickType.Grind);
        toothpick =  new Trick(5,  "Toothpick",        "NULL",                  true, false, 3000, 1.7f, 1.7f, 0f,   TrickType.Grind);
        pegger =     new Trick(6,  "50-50",            "NULL",                  true, false, 2000, 1.7f, 1.7f, 0f,   TrickType.Grind);
        feeble =     new Trick(7,  "Feeble",           "NULL",                  true, false, 3500, 1.7f, 1.7f, 0f,   TrickType.Grind);
        smith =      new Trick(8,  "Smith",            "NULL",                  true, false, 4000, 1.7f, 1.7f, 0f,   TrickType.Grind);

        manual =     new Trick(9,  "Manual",           "NULL",                  true, false, 1500, 1.7f, 1.7f, 0f,   TrickType.Manual);
        nosemanual = new Trick(10, "Nose Manual",      "NULL",                  true, false, 1500, 1.7f, 1.7f, 0f,   TrickType.Manual);

        // Holdable air tricks: a start clip held until the stick is released, then an end clip.
        turndown =   new Trick(11, "Turndown",         "turndown",              false, false, 2100, 1.4f, 1.5f, 0f,   TrickType.Air);
        motowhip =   new Trick(12, "Kickout",          "motowhip",              false, false, 2400, 1f, 1.4f, 0f,     TrickType.Air);
        onefootcan = new Trick(13, "Can-can",          "onefootcan",            false, false, 1900, 1.2f, 1.15f, 0f,  TrickType.Air);
        nofootcan =  new Trick(14, "No foot can-can",  "nofootcan",             false, false, 2300, 1.5f, 0.9f, 0f,   TrickType.Air);
        table =      new Trick(15, "Table",            "table",                 false, false, 2000, 1.65f, 1.55f, 0f, TrickType.Air);
        onehandtable=new Trick(16, "One hand table",   "onehandtable",          false, false, 2500, 1.7f, 1.6f, 0f,   TrickType.Air);
        nothing=     new Trick(17, "Nothing",          "nothing",               false, false, 2000, 1.2f, 1.1f, 0f,   TrickType.Air);
        supermanseat=new Trick(18, "Superman",         "supermanseat",          false, false, 2400, 1.2f, 1.1f, 0f,   TrickType.Air);
        toboggan=    new Trick(19, "Toboggan",         "toboggan",              false, false, 1800, 1.4f, 1.3f, 0f,   TrickType.Air);
        cliffhanger= new Trick(20, "Cliffhanger",      "cliffhanger",           false, false, 2400, 1.2f, 1.1f, 0f,   TrickType.Air);
        oldschool=   new Trick(21, "Old School",       "oldschool",             false, false, 1900, 1.8f, 1.7f, 0f,   TrickType.Air);
        suicide=     new Trick(22, "Suicide",          "suicide",               false, false, 2400, 1.55f, 1.45f, 0f, TrickType.Air);
        xup =        new Trick(23, "X-up",             "xup",                   false, false, 2300, 1.65f, 1.65f, 0f  ,TrickType.Air);

        // Each base loop trick (24, 29, 34, 39) is followed by four variants that GetLoopedTrick
        // swaps in as the trick is held. The variants carry "null" animation names and zero speeds
        // because DoTrick plays clips only from the base trick.
        barspin =    new Trick(24, "Barspin",          "barspin",               true,  true,  2000, 1.8f, 1.4f, 1.35f,TrickType.Air);
        doublebarspin=new Trick(25,"Double Barspin",   "null",                  true,  true,  1500, 0f, 0f, 0f ,     TrickType.Air);
        triplebarspin=new Trick(26, "Triple Barspin",  "null",                  true,  true,  1000, 0f, 0f, 0f,      TrickType.Air);
        quadbarspin= new Trick(27, "Quad Barspin",     "null",                  true,  true,  700, 0f, 0f, 0f,       TrickType.Air);
        insanebarspin=new Trick(28,"Insane Barspin",   "null",                  true,  true,  500, 0f, 0f, 0f,       TrickType.Air);

        tailwhip =   new Trick(29, "Tailwhip",         "tailwhip",              true,  true,  2100, 1.85f, 1.45f, 1.4f,TrickType.Air);
        doubletailwhip=new Trick(30,"Double Tailwhip", "null",                  true,  true,  1600, 0f, 0f, 0f,      TrickType.Air);
        tripletailwhip=new Trick(31, "Triple Tailwhip","null",                  true,  true,  1100, 0f, 0f, 0f,      TrickType.Air);
        quadtailwhip= new Trick(32, "Quad Tailwhip",   "null",                  true,  true,  800, 0f, 0f, 0f,       TrickType.Air);
        insanetailwhip=new Trick(33,"Insane Tailwhip", "null",                  true,  true,  600, 0f, 0f, 0f,       TrickType.Air);

        decade =     new Trick(34, "Decade",           "decade",                true,  true,  2400, 1.2f, 1.1f, 1.2f,TrickType.Air);
        doubledecade=new Trick(35, "Double Decade",    "null",                  true,  true,  1800, 0f, 0f, 0f,       TrickType.Air);
        tripledecade=new Trick(36, "Triple Decade",    "null",                  true,  true,  1500, 0f, 0f, 0f,       TrickType.Air);
        quaddecade=  new Trick(37, "Quad Decade",      "null",                  true,  true,  1400, 0f, 0f, 0f,       TrickType.Air);
        insanedecade=new Trick(38, "Insane Decade",    "null",                  true,  true,  1000, 0f, 0f, 0f,       TrickType.Air);

        bikeflip =   new Trick(39, "Bikeflip",         "bikeflip",              true,  true,  2800, 1.1f, 1.1f, 1.1f, TrickType.Air);
        doublebikeflip=new Trick(40,"Double Bikeflip", "null",                  true,  true,  2300, 0f, 0f, 0f,      TrickType.Air);
        triplebikeflip=new Trick(41, "Triple Bikeflip","null",                  true,  true,  1800, 0f, 0f, 0f,      TrickType.Air);
        quadbikeflip=new Trick(42, "Quad Bikeflip",    "null",                  true,  true,  1800, 0f, 0f, 0f,      TrickType.Air);
        insanebikeflip=new Trick(43,"Insane Bikeflip", "null",                  true,  true,  1500, 0f, 0f, 0f,      TrickType.Air);



    }

    /// <summary>
    /// Matches the first four tutorial scenes by exact name, so Update skips ManualControl there.
    /// </summary>
    void DisableManualsForTutorialsOneToFour() {
        if (Application.loadedLevelName == "tutorial_1" 
            || Application.loadedLevelName == "tutorial_2" 
            || Application.loadedLevelName == "tutorial_3" 
            || Application.loadedLevelName == "tutorial_4"){
            manualsEnabled = false;
        }
    }

    /// <summary>
    /// SetupTricks has to run here because Update and DoTrick read the Trick fields from the first
    /// frame.
    /// </summary>
    void Start() {
        bike = GameObject.Find("riderAndBike");
        inputManager = transform.GetComponent<inputManager>();
		bikeState = transform.GetComponent<bikeState>();
        scoreController = transform.GetComponent<ScoreController>();
        LevelGO = GameObject.Find("Level");
        DisableManualsForTutorialsOneToFour();
        SetupTricks();
        // GetInt returns 0 for a missing key, so glitch mode stays off unless the stored value is
        // exactly 1.
        if(PlayerPrefs.GetInt("glitchModeEnabled") == 1) {
            glitchModeEnabled = true;
        }


    }

    /// <summary>
    /// Clears per-run trick, spin, grind and crash state and sets the loop counter back to 1.
    /// Setting crashLogged to false lets the next crash be reported again.
    /// </summary>
    public void Reset() {
        this.spinLogged = false;
        trickModifier = false;
        joystickHasBeenZero = true;
        trickLoopInProgress = false;
        normAnimInProgress = false;
        numTrickLoops = 1;
        manualStarted = false;
        peggerStarted= false;
        icepickStarted= false;
        nosepickStarted= false;
        feebleStarted= false;
        smithStarted= false;
        rotateJustBeenTapped= false;
        crashLogged = false;
        spunOver90 = false;
    }

    /// <summary>
    /// TrickControl runs before ManualControl and GrindControl, so a trick started this frame has
    /// already set isTricking when they decide whether to end a manual or grind.
    /// </summary>
    void Update() {
        //Do tricks if we haven't crashed or finished the level and tricking is enabled
        if (this.bikeState.canTrick && !this.bikeState.hasCrashed && !this.bikeState.hasFinishedLevel) { 
            TrickControl();
        }
        
        //If we haven't crashed always do rotations (since we can still flip out)
        if (!this.bikeState.hasCrashed) {           
            // Spins keep running while tricking is disabled or the level is finished, so a
            // rotation already under way still plays out.
            DoSpins();
        }
        
        //If we haven't crashed We'll do all the special trick stuff like grinds/manuals
        if (!this.bikeState.hasCrashed && this.manualsEnabled) {
            ManualControl();
        }
        if (!this.bikeState.hasCrashed) {
            GrindControl();
        }
        
        //If we hadn't crashed and we had logged a crash, then crashLogged must have been reset by RestartButton
        //I.E. we killed ourselves and restarted..
        if (!this.bikeState.hasCrashed && this.crashLogged) {
            this.crashLogged = false;
        }
        
        //We've crashed, but haven't logged the crash, so tell the ScoreController that shit has gone down.
        else if (this.bikeState.hasCrashed && !this.crashLogged) {
            // crashLogged latches after this call and clears again once hasCrashed drops after a
            // restart.
            this.scoreController.CrashCurrentLine();
            this.crashLogged = true;
        }
    }

    /// <summary>
    /// Spin scoring is checked on the physics step rather than on every rendered frame.
    /// </summary>
    void FixedUpdate() {
        if (!this.bikeState.hasCrashed) {
            this.LogSpins();
        }
    }

    /// <summary>
    /// EndHoldableTrick is called at once, for loop tricks too. isTricking stays true for 95% of
    /// the end clip's scaled length, so no new trick starts over an ending one. Example: a 1 s clip
    /// at speed 1.4 lasts about 0.714 s, so the flags clear after about 0.68 s.
    /// </summary>
    private IEnumerator SetNotTricking(float time) {
        //End a trick. time is the time at which a hold-able trick will be ended.
        this.scoreController.EndHoldableTrick();
        yield return new WaitForSeconds(time * 0.95f);
        bikeState.isTricking = false;
        this.normAnimInProgress = false;
        this.loopAnimInProgress = false;
    }

    /// <summary>
    /// Holds normAnimInProgress for 99% of the start clip, so releasing the stick early still waits
    /// for the start clip to finish before the end clip is queued.
    /// </summary>
    private IEnumerator SetFirstHalfDone(float time) {
        //Restart the trick loop with a start trick. I.E. Small amount of tap resets the trick from the beginning.
        this.normAnimInProgress = true;
        yield return new WaitForSeconds(time * 0.99f);
        this.normAnimInProgress = false;
    }

    /// <summary>
    /// loopAnimInProgress stays true for 97% of the scaled start clip, which holds back both the
    /// first middle loop and the end clip until then.
    /// </summary>
    private IEnumerator SetBeginningLoopDone(float time) {
        //Start looping the trick.
        //There are seperate animations for each portion of the trick so we avoid teleporting.
        //End -> Start -> Middle .. Middle .. -> Start -> Middle -> End
        this.loopAnimInProgress = true;
        yield return new WaitForSeconds(time * 0.97f);
        this.loopAnimInProgress = false;
        
    }

    /// <summary>
    /// StartCoroutine runs up to the first yield at once, so trickLoopInProgress is already true
    /// when DoTrick returns and the next frame can't count a second loop.
    /// </summary>
    private IEnumerator SetMiddleLoopDone(float time) {
        //Middle of the loop used in and by Start and End.. if you're middling you have nothing to do or are in the middle. hah
        this.trickLoopInProgress = true;
        yield return new WaitForSeconds(time * 0.97f);
        this.trickLoopInProgress = false;
    }


    /// <summary>
    /// Called every frame the stick is off centre. The first call while not tricking starts t.
    /// Later calls only add middle loops to the current loop trick, so a different t is ignored
    /// until isTricking clears.
    /// </summary>
    public void DoTrick(Trick t) {

        //Start the trick
        if (!bikeState.isTricking) {
            //Set internal state necessary to see if users is holding down joystick.
            this.joystickHasBeenZero = false; 
            
            
            // Achievements are logged only when a trick starts, not on each added loop.
            if(t.id == 24) { //Barspin
                AchievementManager.Instance.LogBarspin();
            }
            if(t.id == 15) { //Table
                AchievementManager.Instance.LogTable();
            }
            // One hand table also counts toward the Table achievement.
            if(t.id == 16) { //OHT
                //Log table as well since this is public trick
                AchievementManager.Instance.LogTable();
            }

            if(shouldReportTricksForTutorials){
                 LevelGO.SendMessage("ReportTrick",t.id,SendMessageOptions.DontRequireReceiver);
            }
            

            //Set current trick.
            this.currentTrick = t;
            //Set current trick state.
            bikeState.isTricking = true;
            //If tricking starts while manualling, or grinding, end those so that we don't double score.
            if ((bikeState.isManualling || bikeState.isNoseManualling)){
                // These calls end the manual or grind only because isTricking was set just above.
                // Calling them before that line would leave scoring running.
                ManualControl();
            }
            if (bikeState.isIcepicking || bikeState.isNosepicking || bikeState.isPegging || bikeState.isFeebling || bikeState.isSmithing){
                GrindControl();
            }
			
            //If the trick is a loop-able trick
            if (t.isLoopable) {
                // A loop trick is scored once here and later replaced by bigger variants. A
                // holdable trick opens a scoring window that SetNotTricking closes with
                // EndHoldableTrick.
                scoreController.SingleTrick(t);
                AnimationState animState = bike.animation.CrossFadeQueued(t.animName + "_start", 0.1f, QueueMode.PlayNow);
                animState.speed = t.animSpeed;
                // Clip length divided by playback speed gives real time: a 0.9 s start clip at 1.8
                // lasts 0.5 s, so loopAnimInProgress clears after about 0.485 s.
                StartCoroutine(SetBeginningLoopDone(bike.animation[t.animName + "_start"].length / t.animSpeed));

            }
            //If the trick ISN'T a loop-able trick
            else if (!t.isLoopable) {
                scoreController.StartHoldableTrick(t);
                AnimationState animState = bike.animation.CrossFadeQueued(t.animName + "_start", 0.1f, QueueMode.PlayNow);
                animState.speed = t.animSpeed;
                StartCoroutine(SetFirstHalfDone(bike.animation[t.animName + "_start"].length / t.animSpeed));
            }
        }
        
        //If the joystick is still held, and we're a loop-able trick, and we aren't currently playing a loop.. then..
        //Play the middle animation and loop the trick
        if (!this.joystickHasBeenZero && this.currentTrick.isLoopable & !this.trickLoopInProgress && !this.loopAnimInProgress) {
            
            // Incremented before the lookup, so the first middle clip gives the Double variant,
            // the second Triple, the third Quad and every later one Insane.
            numTrickLoops++;
                           
            // Scoring uses the looped variant, while the middle clip below still comes from the
            // base trick's animName.
            scoreController.ReplaceLoopableTrick(GetLoopedTrick(this.currentTrick));
            if(shouldReportTricksForTutorials){
                 LevelGO.SendMessage("ReportTrick", GetLoopedTrick(this.currentTrick).id, SendMessageOptions.DontRequireReceiver);
                }
            // A near-zero crossfade switches to the middle clip almost at once instead of
            // blending.
            AnimationState animState = bike.animation.CrossFadeQueued(this.currentTrick.animName + "_middle", 0.00001f, QueueMode.PlayNow);
            animState.speed = this.currentTrick.middleAnimSpeed;
            StartCoroutine(SetMiddleLoopDone(bike.animation[this.currentTrick.animName + "_middle"].length / this.currentTrick.middleAnimSpeed));
            
            
        }
    }



    /// <summary>
    /// Maps the base loop trick and numTrickLoops to a variant: 2 gives Double, 3 Triple, 4 Quad,
    /// and 5 or more Insane. Any other id, or a count below 2, returns a new default Trick.
    /// </summary>
    Trick GetLoopedTrick(Trick t) {
        Trick trick = new Trick();
        
        if(this.numTrickLoops == 2) {
            if(t.id == 24 /*barspin*/) {
                trick = this.doublebarspin;
            }
            if(t.id == 29 /*whip*/) {
                trick = this.doubletailwhip;
            }
            if(t.id == 34 /*decade*/) {
                trick = this.doubledecade;
            }
            if(t.id == 39 /*flip*/) {
                trick = this.doublebikeflip;
            }
        }
        if(this.numTrickLoops == 3) {
            if(t.id == 24 /*barspin*/) {
                trick = this.triplebarspin;
            }
            if(t.id == 29 /*whip*/) {
                trick = this.tripletailwhip;
            }
            if(t.id == 34 /*decade*/) {
                trick = this.tripledecade;
            }
            if(t.id == 39 /*flip*/) {
                trick = this.triplebikeflip;
            }
            
        }
        if(this.numTrickLoops == 4) {
            if(t.id == 24 /*barspin*/) {
                trick = this.quadbarspin;
            }
            if(t.id == 29 /*whip*/) {
                trick = this.quadtailwhip;
            }
            if(t.id == 34 /*decade*/) {
                trick = this.quaddecade;
            }
            if(t.id == 39 /*flip*/) {
                trick = this.quadbikeflip;
            }
            
        }
        if(this.numTrickLoops == 5) {
            if(t.id == 24 /*barspin*/) {
                trick = this.insanebarspin;
            }
            if(t.id == 29 /*whip*/) {
                trick = this.insanetailwhip;
            }
            if(t.id == 34 /*decade*/) {
                trick = this.insanedecade;
            }
            if(t.id == 39 /*flip*/) {
                trick = this.insanebikeflip;
            }
            
        }
        
        if(this.numTrickLoops > 5) {
            if(t.id == 24 /*barspin*/) {
                trick = this.insanebarspin;
            }
            if(t.id == 29 /*whip*/) {
                trick = this.insanetailwhip;
            }
            if(t.id == 34 /*decade*/) {
                trick = this.insanedecade;
            }
            if(t.id == 39 /*flip*/) {
                trick = this.insanebikeflip;
            }
            
        }        

        return trick;
    }
    
    
    /// <summary>
    /// Entry point for flip detection outside this class; only the backflip reports its id (2) to
    /// tutorials.
    /// </summary>
    public void LogBackflip() {
        scoreController.logFlip(this.backflip);
                if(shouldReportTricksForTutorials){
                    LevelGO.SendMessage("ReportTrick",2,SendMessageOptions.DontRequireReceiver);
                }
    }
    
    public void LogFrontflip() {
        scoreController.logFlip(this.frontflip);
    }


    /// <summary>
    /// Reads the stick angle and lets the c, z, a and s keys replace it. It picks nextTrick from
    /// eight 45-degree sectors, with a second set when the modifier is on, then starts or extends
    /// that trick. End clips are queued when the stick is released or moved to another trick.
    /// </summary>
    void TrickControl() {
        
        // Releasing the stick clears the modifier and marks joystickHasBeenZero. That stops
        // further middle loops and lets the end branches below run.
        if (inputManager.joystickReleasedThisFrame && bikeState.isTricking) {
            this.inputManager.trickModifier = false;
            this.joystickHasBeenZero = true;
        }

        /* Fudge to check cheats buttons from being added to trick combo by releasing joystick */
        if (Input.GetKeyUp("c") || Input.GetKeyUp("z") || Input.GetKeyUp("a") || Input.GetKeyUp("s")) {
            this.inputManager.trickModifier = false;
        }

        // Key overrides are checked in order, so the last held key wins: with c and s both held,
        // trickCtrl ends up 70.
        float trickCtrl = inputManager.trickCtrl;
        if (Input.GetKey("c")) {
            trickCtrl = 160;
        }
        if (Input.GetKey("z")) {
            trickCtrl = 120;
        }
        if (Input.GetKey("a")) {
            trickCtrl = 30;
        }
        if (Input.GetKey("s")) {
            trickCtrl = 70;
        }

        // Example: 90 picks Table, or One hand table with the modifier; 160 from the c key picks
        // Barspin, or Bikeflip with the modifier.
        if (!inputManager.trickModifier) {
            if (trickCtrl > 22.5 && trickCtrl < 67.5) {
                nextTrick = oldschool;
            }
            else if (trickCtrl >= 67.5 && trickCtrl < 112.5) {
                nextTrick = table;
            }
            else if (trickCtrl >= 112.5 && trickCtrl < 157.5) {
                nextTrick = supermanseat;
            }
            else if (trickCtrl < -112.5 && trickCtrl >= -157.5) {
                nextTrick = toboggan;
            }
            else if (trickCtrl <= -67.5 && trickCtrl > -112.5) {
                nextTrick = turndown;
            }
            else if (trickCtrl <= -22.5 && trickCtrl > -67.5) {
                nextTrick = onefootcan;
            }
            else if (trickCtrl >= 157.5 || trickCtrl < -157.5) {
                nextTrick = barspin;
            }
            else if (trickCtrl >= -22.5 && trickCtrl < 22.5) {
                // The centre sector contains 0 itself, which is skipped here because 0 means the
                // stick is centred.
                if (trickCtrl != 0) {
                    nextTrick = tailwhip;
                }
            }
        }
        else if (inputManager.trickModifier) {
            if (trickCtrl > 22.5 && trickCtrl < 67.5) {
                 nextTrick = suicide;
            }
            else if (trickCtrl >= 67.5 && trickCtrl < 112.5) {
                 nextTrick = onehandtable;
            }
            else if (trickCtrl >= 112.5 && trickCtrl < 157.5) {
                 nextTrick = cliffhanger;
            }
            else if (trickCtrl < -112.5 && trickCtrl >= -157.5) {
                 nextTrick = xup;
            }
            else if (trickCtrl <= -67.5 && trickCtrl > -112.5) {
                 nextTrick = motowhip;
            }
            else if (trickCtrl <= -22.5 && trickCtrl > -67.5) {
                 nextTrick = nofootcan;
            }
            else if (trickCtrl >= 157.5 || trickCtrl < -157.5) {
                 nextTrick = bikeflip;
            }
            else if (trickCtrl >= -22.5 && trickCtrl < 22.5) {
                if (trickCtrl != 0) {
                    nextTrick = decade;
                }
            }
        }

        // DoTrick runs on every frame the stick is off centre, but it only starts a trick when
        // none is playing.
        if (trickCtrl != 0) {            
            //Send the trick to be performed
            this.DoTrick(this.nextTrick);
        }

        //If we have no input or we have input, but pressed another trick..
        if ((trickCtrl == 0)
            || this.currentTrick.id != this.nextTrick.id) {
            
            //And we're tricking, but NOT from a trick button, and no animation is currently in progress, and we ARENT a hold-able trick..
            if (bikeState.isTricking && currentTrick.isLoopable & !this.loopAnimInProgress & !this.trickLoopInProgress) {
                
                // Resetting the count lets the next loop trick start again from the single
                // variant. Setting loopAnimInProgress stops this branch from firing again until
                // SetNotTricking clears it.
                this.numTrickLoops = 1;
                // Play an ENDING trick, by teleporting to the middle of the trick.
                this.loopAnimInProgress = true;
                AnimationState animState = bike.animation.CrossFadeQueued(this.currentTrick.animName + "_end", 0.00001f, QueueMode.PlayNow);
                animState.speed = this.currentTrick.endAnimSpeed;
                StartCoroutine(SetNotTricking(bike.animation[this.currentTrick.animName + "_end"].length / this.currentTrick.endAnimSpeed));
            }
        }

        //If we have no input, are tricking, no animation is currently in progress, and we ARE a hold-able trick..
        if (trickCtrl == 0 && bikeState.isTricking && !this.normAnimInProgress && !this.loopAnimInProgress && !this.currentTrick.isLoopable) {
            // normAnimInProgress stops the end clip from being queued on each frame. It is also
            // true during the start clip, so an early release waits for the start clip to finish.
            this.normAnimInProgress = true;
            AnimationState animState = bike.animation.CrossFadeQueued(this.currentTrick.animName + "_end", 0.1f, QueueMode.PlayNow);
            animState.speed = this.currentTrick.endAnimSpeed;
            StartCoroutine(SetNotTricking(bike.animation[this.currentTrick.animName + "_end"].length / this.currentTrick.endAnimSpeed));
        }
    }

    /// <summary>
    /// Handles yaw about a tilted axis: straightening when idle, pre-charging speed on the ground,
    /// a kick and acceleration once airborne, coasting after release, and the crash-spin flag.
    /// Amounts are per 60 fps frame, scaled by dtMod; at 30 fps dtMod is 2.
    /// </summary>
    void DoSpins() {
        int direction = 1;
        float dtMod = 60 * Time.deltaTime;
        if (bikeState.oppoSpinEnabled) {
            direction = -1;
        }
        // The x and z tilts change sign with direction, so a reversed spin uses a mirrored axis.
        Vector3 spinAxis = new Vector3(-0.09f * direction, 0.7f, 0.13f * direction);

        //The following 3 if statements bring the plane back to stability if the user doesn't spin and cause rotation.

        //If the user isn't spinning and we aren't fully okay..
        if (this.inputManager.spinCtrl == 0) {
            // Outside 0.5 to 359.5 degrees the bike counts as straight. Within 10 degrees of
            // straight the gap is halved each 60 fps frame: yaw 356 turns by 2 to about 358, and
            // yaw 6 turns by -3 to about 3. Between 10 and 350 nothing is corrected.
            if (!bikeState.isSpinning & bike.transform.localEulerAngles.y < 359.5f) {
                //we're off by at least 0.5 degrees in either direction..
                if (bike.transform.localEulerAngles.y > 0.5f && !rotateJustBeenTapped) { //Our threshold for not being equal to zero before rectification
                    if (bike.transform.localEulerAngles.y >= 350) {
                        bike.transform.Rotate(spinAxis, ((360 - bike.transform.localEulerAngles.y) / 2) * dtMod, Space.Self);
                    }
                    else if (bike.transform.localEulerAngles.y <= 10) {
                        bike.transform.Rotate(spinAxis, -(bike.transform.localEulerAngles.y / 2) * dtMod, Space.Self);
                    }
                }
            }
        }

        if (bikeState.isSpinning || this.inputManager.spinCtrl != 0) {           
            // The crash-spin flag is updated only while spinning or while spin input is held.
            if (bike.transform.localEulerAngles.y > 30 && bike.transform.localEulerAngles.y < 330) {
                if (!this.bikeState.shouldCrashSpin) {
                    this.bikeState.shouldCrashSpin = true; //if we have greater than 30 degrees in either direction (arbitrary). set flypout state to true
                }
            }
            if ((bike.transform.localEulerAngles.y >= 330 || bike.transform.localEulerAngles.y <= 30) && this.bikeState.shouldCrashSpin) {
                this.bikeState.shouldCrashSpin = false; //if we're less than 30 degrees in either direction
            }
            //If the player isn't spinning and we're close to zero, stop the spin.
            if ((int)this.inputManager.spinCtrl == 0 && this.bikeState.isSpinning) {

                // A coasting spin stops, and skips rotation this frame, once it is back within 10
                // degrees of straight, unless it has only just started.
                if (bike.transform.localEulerAngles.y > 350 || bike.transform.localEulerAngles.y < 10) {
                    if (!rotateJustBeenTapped) {
                        bikeState.spinSpeed = 0;
                        bikeState.isSpinning = false;
                        return;
                    }
                }
            }
            
            //If the user is spinning..
            if (inputManager.spinCtrl > 0 ) {
                
                //Start doing the spin back checking..
                if (!bikeState.bwInAir || !bikeState.fwInAir) {
                    // While either wheel is down the spin doesn't start. Speed is pre-charged by 1
                    // per 60 fps frame until it passes 350, and the method returns without
                    // rotating.
                    if (!bikeState.isSpinning) {
                        if (bikeState.spinSpeed <= (maxSpinSpeed / 2)) {
                            bikeState.spinSpeed += (1 * dtMod);
                        }
                        return;
                    }
                }

                if (!bikeState.bpInAir || !bikeState.fpInAir) {
                    // The same pre-charge applies while a pedal is down. Glitch mode skips this
                    // check, so the spin can begin anyway.
                    if (!bikeState.isSpinning && !this.glitchModeEnabled) {
                        if (bikeState.spinSpeed <= (maxSpinSpeed / 2)) {
                            bikeState.spinSpeed += (1 * dtMod);
                        }
                        return;
                    }
                }
                
                //Start the initial spin with a bit more thrust than what you normally spin..
                if (!bikeState.isSpinning) {
                    // The first airborne frame adds 210 on top of any pre-charge. It also sets
                    // rotateJustBeenTapped to keep the near-zero stop away from the new spin.
                    this.rotateJustBeenTapped = true;
                    bikeState.hasSpun = true;
                    bikeState.spinSpeed += 210;
                    bikeState.isSpinning = true;
                }

                //Past half of the max spin speed, slow down the spin acceleration considerably.
                if (bikeState.spinSpeed <= (maxSpinSpeed / 2)) {
                    bikeState.spinSpeed += spinAcceleration * dtMod;
                }
                else if (bikeState.spinSpeed <= maxSpinSpeed) {
                    bikeState.spinSpeed += (spinAcceleration / 1.5f) * dtMod;
                }
                    
                // Degrees per frame are spinSpeed times dtMod divided by 78: at 60 fps a speed of
                // 390 turns 5 degrees a frame, or 300 a second, signed by direction.
                bike.transform.Rotate(spinAxis, (bikeState.spinSpeed / (78f / dtMod)) * direction, Space.Self);
            }
            //If the user decides to pump, act the same as if they were spinning.
            else if (inputManager.pumpCtrl && bikeState.isSpinning && bikeState.spinSpeed < maxSpinSpeed) {
                // Pumping adds a flat 4 per frame, not scaled by dtMod, while speed is below 700.
                bikeState.spinSpeed += 4f;
                bike.transform.Rotate(spinAxis, ((bikeState.spinSpeed) / (78f / dtMod)) * direction, Space.Self);
            }
            else if ((int)inputManager.spinCtrl == 0 && bikeState.isSpinning) {
                // With input released, the spin coasts at its current speed until the stop check
                // above catches it near straight.
                bike.transform.Rotate(spinAxis, ((bikeState.spinSpeed) / (78f / dtMod)) * direction, Space.Self);
            }
            
        }
        
        //If we're not in the air, but have left spin speed. reset spinspeed.
        else if (!bikeState.fwInAir && !bikeState.bwInAir && bikeState.spinSpeed != 0)
        {
            // Clears speed pre-charged on the ground once spin input is let go with both wheels
            // down.
            bikeState.spinSpeed = 0;
        }
        

        if (bikeState.isSpinning) {
            // Yaw between 80 and 280 degrees counts as a real rotation: it arms LogSpins and ends
            // the just-started protection.
            if (bike.transform.localEulerAngles.y > 80 && bike.transform.localEulerAngles.y < 280) {
                this.spunOver90 = true;
                this.rotateJustBeenTapped = false;
            }
            
        }
         
    }
    
    /// <summary>
    /// Scores each rotation once: StartSpin after yaw passes the 80 to 280 band, then EndSpin when
    /// yaw comes back within 10 degrees of straight, which resets both flags.
    /// </summary>
    void LogSpins() {
        if (this.bikeState.isSpinning &&!this.spinLogged && this.spunOver90) {
            this.spinLogged = true;
            

            if(shouldReportTricksForTutorials) {
                LevelGO.SendMessage("ReportTrick",1,SendMessageOptions.DontRequireReceiver);
            }
            this.scoreController.StartSpin(this.threesixty);

            AchievementManager.Instance.LogSpin();
        }
        else if (this.spinLogged) {
            if (bike.transform.localEulerAngles.y > 350 || bike.transform.localEulerAngles.y < 10) {
                if (this.spunOver90) {
                    this.spinLogged = false;
                    this.spunOver90 = false;
                    this.scoreController.EndSpin();
                }
            }
        }
    }
    
    /// <summary>
    /// Starts manual scoring once when a manual or nose manual begins with no trick playing; manual
    /// is checked first if both are set. On ending it only clears the manual flags on bikeState;
    /// the score is closed through ScoreManual.
    /// </summary>
    void ManualControl() {
        if (!manualStarted) {
            if (bikeState.isManualling || bikeState.isNoseManualling) {
                if (!bikeState.isTricking) {
                    manualStarted = true;
                    if (bikeState.isManualling) {
                        scoreController.StartManual(manual);
                        if(shouldReportTricksForTutorials){
                 LevelGO.SendMessage("ReportTrick",9,SendMessageOptions.DontRequireReceiver);
                }
                    }
                    else if (bikeState.isNoseManualling) {
                        scoreController.StartManual(nosemanual);
                        if(shouldReportTricksForTutorials){
                 LevelGO.SendMessage("ReportTrick",10,SendMessageOptions.DontRequireReceiver);
                }
                    }
                }
            }
        }
        else if (manualStarted) {
            // Parsed as (neither manual flag) or tricking, so starting a trick ends a manual even
            // while the manual flags are still set.
            if (!bikeState.isManualling && !bikeState.isNoseManualling || bikeState.isTricking) {
                manualStarted = false;
                bikeState.isManualling = false;
                bikeState.isNoseManualling = false;
                bikeState.manualPaused = false;
            }
        }
    }

    /// <summary>
    /// Public so code outside this class can close manual scoring, since ManualControl only clears
    /// flags.
    /// </summary>
    public void ScoreManual() {
        scoreController.EndManual();
    }
    
    /// <summary>
    /// Runs five separate start and end latches, one per grind. Each calls StartGrind once when its
    /// bikeState flag rises with no trick playing, and EndGrind once when the flag drops or a trick
    /// starts. Only Icepick, Toothpick and 50-50 report to tutorials.
    /// </summary>
    void GrindControl() {
        if (!icepickStarted) {
            if (bikeState.isIcepicking && !bikeState.isTricking) {
                icepickStarted = true;
                scoreController.StartGrind(icepick);
                 if(shouldReportTricksForTutorials){
                    LevelGO.SendMessage("ReportTrick",4,SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (icepickStarted) {
            if (!bikeState.isIcepicking || bikeState.isTricking) {
                icepickStarted = false;
                scoreController.EndGrind();
            }
        }
    
        if (!nosepickStarted) {
            if (bikeState.isNosepicking && !bikeState.isTricking) {
                nosepickStarted = true;
                // The nosepick flag is scored as the Toothpick trick.
                scoreController.StartGrind(toothpick);
                 if(shouldReportTricksForTutorials){
                    LevelGO.SendMessage("ReportTrick",5,SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (nosepickStarted) {
            if (!bikeState.isNosepicking || bikeState.isTricking) {
                nosepickStarted = false;
                scoreController.EndGrind();
            }
        }
        
        if (!peggerStarted) {
            if (bikeState.isPegging && !bikeState.isTricking) {
                peggerStarted = true;
                scoreController.StartGrind(pegger);
                 if(shouldReportTricksForTutorials){
                    LevelGO.SendMessage("ReportTrick",6,SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        else if (peggerStarted) {
            if (!bikeState.isPegging || bikeState.isTricking) {
                peggerStarted = false;
                scoreController.EndGrind();
            }
        }
        
        if (!feebleStarted) {
            if (bikeState.isFeebling && !bikeState.isTricking) {
                feebleStarted = true;
                scoreController.StartGrind(feeble);
            }
        }
        else if (feebleStarted) {
            if (!bikeState.isFeebling || bikeState.isTricking) {
                feebleStarted = false;
                scoreController.EndGrind();
            }
        }
        
        if (!smithStarted) {
            if (bikeState.isSmithing && !bikeState.isTricking) {
                smithStarted = true;
                scoreController.StartGrind(smith);
            }
        }
        else if (smithStarted) {
            if (!bikeState.isSmithing || bikeState.isTricking) {
                smithStarted = false;
                scoreController.EndGrind();
            }
        }
    }

    /// <summary>
    /// Lets other components read whether the trick modifier is held.
    /// </summary>
    public bool trickModifierActive() {
        return inputManager.trickModifier;
    }
}
