/*
 * Reads touch, on-screen button, keyboard, accelerometer and axis input once per frame and turns
 * it into control values (lean, spin, pump, trick angle, restart, boost and racer flags) that
 * other components read through public properties. It also handles the pause, help, restart,
 * tutorial and scene-change buttons. Start must run before any input handler, because every
 * button, collider, sprite and panel is looked up there by scene object name and then dereferenced
 * each frame. Timed inputs use coroutines started by string name that raise a flag, wait a fixed
 * delay and clear it; the flags stop repeat starts, and StopCoroutine with the same name cancels
 * them. Pausing is shared with UIController through GameManager.Instance.isPaused and
 * Time.timeScale.
 */
using UnityEngine;
using System.Collections;
using P31.RestKit;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Must sit on the same GameObject as the bikeState component, because Start fetches it with
/// transform.GetComponent rather than by name.
/// </summary>
public class inputManager : MonoBehaviour {

	private UIController                  uiController;
    
    private GameObject                    InGameUIPanel;
    private TweenAlpha                    InGameUIPanelAlphaTween ;
    private GameObject                    JoystickPanel;
    private TweenAlpha                    JoystickAlpha ;
        
    /// <summary>
    /// Stays false until the 360 axis first reads something other than its midpoint; while false,
    /// spinInput reports 0 instead of 0.5. ResetInputs sets it back to false.
    /// </summary>
    private bool                          spinInitialised;

    /// <summary>
    /// Becomes true after pump has been held for 0.6 s with at least one wheel on the ground;
    /// StopPumpHeldTimer and ResetInputs clear it.
    /// </summary>
    public bool                           pumpHeldForTime { get; set; }
    /// <summary>
    /// True while PumpHeldForTimeTimer is waiting, so PumpInput does not start a second copy each
    /// frame the pump is held.
    /// </summary>
    private bool                          pumpHeldForTimeActive;
    /// <summary>
    /// True for 0.15 s after a pump press; a second press inside that window counts as a double
    /// tap.
    /// </summary>
    private bool                          pumpTapTimerActive;
    /// <summary>
    /// True for 0.4 s after a joystick double tap, so the same double tap is not handled again on
    /// the following frames.
    /// </summary>
    private bool                          joystickTapTimerActive;
    /// <summary>
    /// These two flags show which BoostAndRacerTimer window is running; leaningInput reads them to
    /// decide whether to start a new window or to cancel and replace the current one.
    /// </summary>
    private bool                          boostTimerActive;
    private bool                          racerTimerActive;
    /// <summary>
    /// Each stays true only for a 0.25 s window set by BoostAndRacerTimer, which sets one of the
    /// pair and clears the other.
    /// </summary>
    public  bool                          shouldBoost { get; set; }
    public  bool                          shouldRacer { get; set; }
    /// <summary>
    /// This class only ever clears these two: ResetSwipe clears them after 0.1 s, and ResetInputs
    /// clears them as well.
    /// </summary>
    public  bool                          swipeUp     { get; set; }
    public  bool                          swipeRight     { get; set; }
    /// <summary>
    /// Read from PlayerPrefs in Start and on every ResetInputs. SetBoostRacerUnlocked only sets it
    /// true, never false. It gates every boost and racer trigger in leaningInput.
    /// </summary>
    private bool                          boostRacerUnlocked;

    private bikeState                     bikeState;  
    /// <summary>
    /// True while PumpTimer's 0.19 s wait runs. A new press cancels that timer, and the ground
    /// release branch of PumpInput does not run again while it is true.
    /// </summary>
    private bool                          pumpDelayTimerActive;
        
    private VCButtonBase                  pumpButton;
    private VCButtonBase                  spinButton;
    private VCButtonBase                  pauseButton;
    private VCButtonBase                  restartButton;
    private VCButtonBase                  stopRecordingButton;
    private VCButtonBase                  helpButton;
    private VCButtonBase                  trickModifierButton;
    private VCAnalogJoystickBase          joystick;                              //The joystick which is used in VC

    /// <summary>
    /// These eight colliders are switched off together by DisableButtonsWithDelay and back on
    /// together by EnableButtonCollidersWithSmallDelay.
    /// </summary>
    private BoxCollider                   stopRecordingButtonCollider;
    private BoxCollider                   joystickOuterCollider;
    private BoxCollider                   pump_buttonCollider;
    private BoxCollider                   help_ButtonCollider;
    private BoxCollider                   pause_buttonCollider;
    private BoxCollider                   restart_buttonCollider;
    private BoxCollider                   spin_buttonCollider;
    private BoxCollider                   button_One_UpCollider;
    
    /// <summary>
    /// Hidden and shown together with their buttons when the layout switches between the recording
    /// and normal button sets.
    /// </summary>
    private UISprite                      restartButtonSprite;
    private UISprite                      pauseButtonSprite;
    private UISprite                      helpButtonSprite;
    private UISprite                      stopRecordingSprite;
  
	/// <summary>
	/// Receives the "Reset" message whenever a restart happens; the DontRequireReceiver option
	/// means a level without a Reset method is not an error.
	/// </summary>
	private GameObject					  levelGameObject;

	/// <summary>
	/// Holds accelerometer x when that is nonzero, otherwise the Rotate axis times 1.1, so keyboard
	/// input spans -1.1 to 1.1.
	/// </summary>
	public float                          leanCtrl { get; private set; }           //X axis (left and right)
	/// <summary>
	/// Range is 0 to 1: the 360 axis is mapped from -1..1, and the x key or spin button forces 1.
	/// </summary>
	public float                          spinCtrl { get; private set; }           //Allow 360
	public bool                           pumpCtrl { get; private set; }           //Pump
    public bool                           pumpDoubleTap { get; private set; }           //Pump bool from double tap input
    /// <summary>
    /// Raised by a joystick double tap and cleared by DoubleTapTimer 0.4 s later, or by
    /// ResetInputs.
    /// </summary>
    public bool                           joystickDoubleTapForCrashes { get; private set; }
    /// <summary>
    /// Joystick angle in degrees while the stick is pushed far enough; 0 means no trick direction.
    /// </summary>
    public float                          trickCtrl { get; private set; }          //Joystick angle used for tricks
	/// <summary>
	/// Acts as a latch: it is set when a restart fires and cleared only after both the Restart key
	/// and the restart button are up, so holding restart triggers it once.
	/// </summary>
	public bool                           restartCtrl { get; private set; }        //Restart button or key restarts the scene (like a quick respawn)
    /// <summary>
    /// Flipped by the alt-trick button, forced true while LeftShift is held, and cleared only by
    /// the toggle or ResetInputs.
    /// </summary>
    public bool                           trickModifier { get; set; }              //Alt tricks
    public bool                           doubleTapTrick { get; set; }
    /// <summary>
    /// Set for one Update, the one in which trickCtrl falls back to 0, and cleared on the next
    /// Update.
    /// </summary>
    public bool                           joystickReleasedThisFrame { get; set; }
    public bool                           oppoSpinUnlocked { get; set; }


	
	private float                         startTime;
    private Vector2                       startPos;

    private bool                          isTutorial;
    /// <summary>
    /// Arms the boost and racer triggers. It is set when lean comes back within ±0.25 and cleared
    /// when a trigger fires, so one sustained tilt fires only once.
    /// </summary>
    private bool                          leanCtrlHasBeenMellow;


	//////////////////////////////////////////////////////////////////////////////////////////////////////////
	///////////////////////////////////////////// Start & Update /////////////////////////////////////////////
	//////////////////////////////////////////////////////////////////////////////////////////////////////////

	void Start ()
	{
        // Each reference here is found by exact object name. If an object is renamed or missing,
        // Find returns null and the GetComponent chained onto it throws.
        GetButtons();
        CheckIfTutorial();
      
        bikeState     = transform.GetComponent<bikeState>();

        uiController = GameObject.Find("UI Root").GetComponent<UIController>();

        InGameUIPanel = GameObject.Find("In Game UI Panel");
        InGameUIPanelAlphaTween = InGameUIPanel.GetComponent<TweenAlpha>();

        JoystickPanel = GameObject.Find("Joystick Panel");
        JoystickAlpha = JoystickPanel.GetComponent<TweenAlpha>();
        
 
        levelGameObject = GameObject.Find("Level");

        // In-game buttons count as enabled from the first frame; the Disable and enable methods
        // below change this later.
        GameManager.Instance.inGameButtonsEnabled = true;
     

        // Unlock flags are read here and again in every ResetInputs, so an unlock saved during a
        // level takes effect at the next restart.
        SetOppoSpinUnlocked();
        SetBoostRacerUnlocked();

	}
	
	void Update ()
	{
        // Escape while paused leaves for level select. When the game is not paused, the same key
        // is treated as a pause request by PauseButtonInput.
        if(GameManager.Instance.isPaused && Input.GetKeyUp(KeyCode.Escape))
        {
            LevelSelectButtonPressed();
        }
      
        // The handlers share fields, so their order matters within a frame. restartInput runs
        // ResetInputs before the pump, lean, spin and trick handlers, so those refill their values
        // in the same frame. TrickModifierToggle runs before the Shift check below, so holding
        // Shift wins over a toggle-off.
        HelpButtonInput();
        PauseButtonInput();
        TrickModifierToggle();
        restartInput();
        PumpInput();
        leaningInput();
        spinInput();
        mobileTrickInput();
        StopRecordingButtonInput();
        // Shift only ever sets the modifier; releasing Shift does not clear it.
        if(Input.GetKey(KeyCode.LeftShift))
        {
            trickModifier = true;
        }
  

	}


    private void SetBoostRacerUnlocked()
    {
        // GetInt returns 0 for a missing key, so only a stored value of exactly 1 unlocks.
        if (PlayerPrefs.GetInt("boostRacerUnlock") == 1)
        {
            boostRacerUnlocked = true;
               
        }
    }
    /// <summary>
    /// Unlike the boost and racer flag, this one is set both ways, so clearing the PlayerPrefs
    /// value relocks opposite spin at the next reset.
    /// </summary>
    private void SetOppoSpinUnlocked()
    {
        if(PlayerPrefs.GetInt("oppoSpinUnlocked") == 1)
        {
            oppoSpinUnlocked = true;
        }

        else
        {
            oppoSpinUnlocked = false;
        }
    }

    private void CheckIfTutorial()
    {
        // Tutorial mode is decided by the loaded scene name matching one of the five tutorial
        // scene names; it decides which pause and restart menus are used.
        if (Application.loadedLevelName == "tutorial_1" || Application.loadedLevelName == "tutorial_2" || Application.loadedLevelName == "tutorial_3" || Application.loadedLevelName == "tutorial_4" || Application.loadedLevelName == "tutorial_5")
        {
            isTutorial = true;
        }
        else
        {
            isTutorial = false;
        }
    }

    /// <summary>
    /// Restart, pause, help and stop-recording each take their collider and sprite from the same
    /// named sprite object. The trick modifier collider comes from its own sprite object.
    /// </summary>
    private void GetButtons()
    {
        pumpButton           = GameObject.Find("Pump button").                  GetComponent<VCButtonBase>();
        spinButton           = GameObject.Find("Spin button").                  GetComponent<VCButtonBase>();
        restartButton        = GameObject.Find("Restart button").               GetComponent<VCButtonBase>();
        stopRecordingButton  = GameObject.Find("Record button top").GetComponent<VCButtonBase>();
        helpButton           = GameObject.Find("Help Button").                  GetComponent<VCButtonBase>();
        pauseButton          = GameObject.Find("Pause button").                 GetComponent<VCButtonBase>();
        trickModifierButton  = GameObject.Find("Alt trick Button").             GetComponent<VCButtonBase>();
     
        joystick            = GameObject.Find("Joystick").                     GetComponent<VCAnalogJoystickBase>();

        joystickOuterCollider             = GameObject.Find("Sprite (joystick_outer)").                         GetComponent<BoxCollider>();
        pump_buttonCollider               = GameObject.Find("Sprite (pump_button)").                            GetComponent<BoxCollider>();
        pause_buttonCollider              = GameObject.Find("Sprite (pause_button)").                           GetComponent<BoxCollider>();
        restart_buttonCollider            = GameObject.Find("Sprite (restart_button)").                         GetComponent<BoxCollider>();
        stopRecordingButtonCollider       = GameObject.Find("Sprite (stop_recording_button)").                  GetComponent<BoxCollider>();
        help_ButtonCollider               = GameObject.Find("Sprite (help_button)").                            GetComponent<BoxCollider>();
        spin_buttonCollider               = GameObject.Find("Sprite (spin_button)").                            GetComponent<BoxCollider>();
        button_One_UpCollider             = GameObject.Find("Sprite (trick_modifier_ONE)").                     GetComponent<BoxCollider>();
     
        restartButtonSprite               = GameObject.Find("Sprite (restart_button)").GetComponent<UISprite>();
        pauseButtonSprite                 = GameObject.Find("Sprite (pause_button)").GetComponent<UISprite>();
        helpButtonSprite                  = GameObject.Find("Sprite (help_button)").GetComponent<UISprite>();
        stopRecordingSprite               = GameObject.Find("Sprite (stop_recording_button)").GetComponent<UISprite>();
    }



    /// <summary>
    /// Hides restart, pause and help together with their sprites while recording, and re-enables
    /// and shows the stop-recording button.
    /// </summary>
    public void SwitchToRecordButtons()
    {
        
        restartButton.gameObject.SetActive(false);
        restartButtonSprite.gameObject.SetActive(false);

        pauseButton.gameObject.SetActive(false);
        pauseButtonSprite.gameObject.SetActive(false);
        
        helpButton.gameObject.SetActive(false);
        helpButtonSprite.gameObject.SetActive(false);

        stopRecordingButton.enabled = true;
        stopRecordingButton.gameObject.SetActive(true);
        stopRecordingSprite.gameObject.SetActive(true);


    }


    /// <summary>
    /// Reverses SwitchToRecordButtons, but leaves the stop-recording component's enabled state as
    /// it is and only hides its object.
    /// </summary>
    public void SwitchToNormalButtons()
    {
        restartButton.gameObject.SetActive(true);
        restartButtonSprite.gameObject.SetActive(true);

        pauseButton.gameObject.SetActive(true);
        pauseButtonSprite.gameObject.SetActive(true);

        helpButton.gameObject.SetActive(true);
        helpButtonSprite.gameObject.SetActive(true);

        stopRecordingButton.gameObject.SetActive(false);
        stopRecordingSprite.gameObject.SetActive(false);
    }

    public void RecordButtonPressed()
    {

    }

  
    IEnumerator StartRecordingWithDelay()
    {
        yield return new WaitForSeconds(.3F);
    }
    
    public void OnApplicationWillPause()
    {

    }

    /// <summary>
    /// Responds to a stop-recording release only during live play: not crashed, not finished, not
    /// paused and with no overlay.
    /// </summary>
    void StopRecordingButtonInput()
    {
        if(stopRecordingButton.PressEndedThisFrame && !bikeState.hasFinishedLevel  && !bikeState.hasCrashed && !GameManager.Instance.isPaused && !uiController.overlayActive && !bikeState.hasFinishedLevel)
        {
            
            // The button swap is deferred one frame through DisableButtonsAfterOneFrame, while the
            // UIController tween coroutine starts at once.
            StartCoroutine("DisableButtonsAfterOneFrame");
            StartCoroutine(uiController.RecordingFinishedMidGameTweenIn());
        }
    }

    IEnumerator DisableButtonsAfterOneFrame()
    {
        yield return null;
        SwitchToNormalButtons();
    }


    /// <summary>
    /// Stopping the running timer matters: otherwise its end would wake up later and clear
    /// shouldBoost and shouldRacer during a newly started window.
    /// </summary>
    void CancelBoostRacer()
    {
        StopCoroutine("BoostAndRacerTimer"); 
        
        boostTimerActive = false;
        racerTimerActive = false;

        shouldBoost      = false;
        shouldRacer      = false;
    }


    /// <summary>
    /// Type 1 opens a boost window and type 2 a racer window. Any other value sets neither flag and
    /// only waits 0.25 s before clearing both.
    /// </summary>
    IEnumerator BoostAndRacerTimer(int type)
    {
         if (type == 1)
        {
            boostTimerActive = true;
            shouldBoost = true;
            shouldRacer = false;
        }

        else if (type == 2)
        {
            racerTimerActive = true;
            shouldRacer = true;
            shouldBoost = false;
        }

        yield return new WaitForSeconds(0.25f);

        shouldBoost = false;
        shouldRacer = false;

        
        boostTimerActive = false;
        racerTimerActive = false;

        
   
    }


    IEnumerator ResetSwipe()
    {
        yield return new WaitForSeconds(.1f);

        swipeUp = false;
        swipeRight = false;
   
    }

    /// <summary>
    /// Returns every control value and timer flag to idle so that a restart starts from neutral
    /// input.
    /// </summary>
    void ResetInputs()
    {
        

        leanCtrl             = 0;
        spinCtrl             = 0;
        pumpCtrl             = false;
        trickModifier        = false;
        trickCtrl            = 0;

        swipeUp              = false;
        swipeRight           = false;

        pumpDoubleTap     = false;
        pumpTapTimerActive = false;
        joystickTapTimerActive = false;

        pumpHeldForTime      = false;
        shouldBoost          = false;
        shouldRacer          = false;
        doubleTapTrick       = false;
        spinInitialised      = false;

 
        // Stopping by name only affects coroutines started with the same string, and each of these
        // is started that way here. Without these stops, the pending ends of the timers would
        // change flags after the reset.
        StopCoroutine("BoostAndRacerTimer");
        StopCoroutine("PumpHeldForTimeTimer");
        StopCoroutine("DoubleTapTimer");

        joystickDoubleTapForCrashes = false;
        // Zeroing the tap count keeps a double tap made before the restart from toggling opposite
        // spin or crash input afterwards.
        joystick.TapCount = 0;

        StopCoroutine("PumpTapTimer");

        SetOppoSpinUnlocked();
        SetBoostRacerUnlocked();
    }


    void TrickModifierToggle()
    {
        // Fires on release, so holding the button does not flicker the toggle from frame to frame.
        if(trickModifierButton.PressEndedThisFrame || Input.GetButtonUp("JoypadTrickModifier"))
        {
            if (trickModifier)
                trickModifier = false;
            else
                trickModifier = true;


        }

    }


    /// <summary>
    /// Gives a 0.4 s window. At its end, joystickDoubleTapForCrashes drops back to false.
    /// </summary>
    IEnumerator DoubleTapTimer()
    {
        joystickTapTimerActive = true;
        yield return new WaitForSeconds(.4f);
        joystickTapTimerActive = false;
        joystickDoubleTapForCrashes = false;

    }
    void mobileTrickInput()
    {

        
        // This check runs before the opposite-spin blocks below, which set TapCount back to 1, so
        // it still sees the raw double tap.
        if(joystick.TapCount == 2 && !joystickTapTimerActive )
        {
            joystickDoubleTapForCrashes = true;
            StartCoroutine("DoubleTapTimer");
        }

        // One double tap toggles opposite spin exactly once. If it is off, this block turns it on
        // and sets TapCount to 1, so the next block no longer sees 2. If it is on, this block does
        // nothing, and the next block turns it off and sets TapCount to 1. The "/" key can only
        // switch it on.
        if (oppoSpinUnlocked)
        {
            if (joystick.TapCount == 2 || Input.GetKeyDown("/"))
            {
                if (!bikeState.oppoSpinEnabled && !bikeState.hasSpun)
                {
                    bikeState.oppoSpinEnabled = true;
                    joystick.TapCount = 1;

                }
             
            }
        }

        if (oppoSpinUnlocked)
        {
            if (joystick.TapCount == 2 && bikeState.oppoSpinEnabled && !bikeState.hasSpun)
            {
                bikeState.oppoSpinEnabled = false;
                joystick.TapCount = 1;

            }

        }

        // A squared magnitude above 0.4 means the stick is pushed more than about 0.63 of its
        // radius. Below that, the first frame with a nonzero trickCtrl raises
        // joystickReleasedThisFrame, and the next frame clears it.
        if (joystick.MagnitudeSqr > .4f)
        {
            trickCtrl = joystick.AngleDegrees;
        }


   
        else
        {
            if (trickCtrl != 0)
            {
                joystickReleasedThisFrame = true;
                trickCtrl = 0;
            }
            else
            {
                trickCtrl = 0;
                if (joystickReleasedThisFrame)
                {
                    joystickReleasedThisFrame = false;
                }
            }
            
     

              
        }
    }


    /// <summary>
    /// Uses hysteresis on the trick stick. Above 0.9 magnitude it sets the angle, below 0.8 it
    /// clears to 0, and in between it keeps the last value. The angle is negated, so the stick
    /// straight up, (0, 1), gives atan2 = 90° and trickCtrl = -90.
    /// </summary>
    void joypadTrickInput()
    {

        float  deadzone = .9f;

        Vector2 leftStickDir = new Vector2(Input.GetAxis("TrickHorizontal"), Input.GetAxis("TrickVertical"));
        float leftStickDirDeg = Mathf.Atan2(leftStickDir.y, leftStickDir.x) * 180 / Mathf.PI;


        if (leftStickDir.magnitude > deadzone)
        {
            trickCtrl = -leftStickDirDeg;
        }

        else if(leftStickDir.magnitude < .8f)
        {
            trickCtrl = 0;
        }
    }

    public void OnClick()
    {
            
    }



    /// <summary>
    /// Opens the trick how-to overlay and pauses. The press is ignored while the restart button is
    /// held or was just released, and during a crash, after finishing, under an overlay or while
    /// already paused.
    /// </summary>
    void HelpButtonInput()
    {
        if(helpButton.PressEndedThisFrame  && !restartButton.Pressed && !restartButton.PressEndedThisFrame && !bikeState.hasCrashed && !bikeState.hasFinishedLevel &&  !uiController.overlayActive && !GameManager.Instance.isPaused)
        {
            uiController.ClearMessageQueue();
            uiController.TopTextTweenOutNow();
            uiController.TrickHowToTweenIn();
            uiController.StopTime();
            GameManager.Instance.isPaused = true;
        }
    }

	/// <summary>
	/// Pause opens the tutorial pause panel in tutorial scenes and the normal pause panel
	/// elsewhere. Both require no crash, no finish, no overlay and not already paused.
	/// </summary>
	void PauseButtonInput()
	{

       if(pauseButton.PressEndedThisFrame || Input.GetKeyUp(KeyCode.Escape))
       {

           if (!bikeState.hasCrashed && !bikeState.hasFinishedLevel)
           {
              
              
               if (isTutorial && !uiController.overlayActive && !GameManager.Instance.isPaused && !bikeState.hasFinishedLevel)
               {
                   uiController.ClearMessageQueue();
                   // The top text is tweened out only when it is visible; the normal pause branch
                   // leaves it alone.
                   if(uiController.topTextVisible)
                        uiController.TopTextTweenOutNow();
                   uiController.TutorialPauseTweenIn();
                   uiController.StopTime();
                   GameManager.Instance.isPaused = true;
               }


               else if (!isTutorial && !uiController.overlayActive && !GameManager.Instance.isPaused && !bikeState.hasFinishedLevel)
               {
                   uiController.PauseTweenIn();
                   uiController.StopTime();
                   GameManager.Instance.isPaused = true;
               }


           }
       }

       
        

	}

    /// <summary>
    /// Waits for the end of the frame, then applies the same tutorial and normal pause branches as
    /// PauseButtonInput.
    /// </summary>
    IEnumerator PauseAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();


        if (isTutorial && !uiController.overlayActive && !GameManager.Instance.isPaused && !bikeState.hasFinishedLevel)
        {
            uiController.ClearMessageQueue();
            if (uiController.topTextVisible)
                uiController.TopTextTweenOutNow();
            uiController.TutorialPauseTweenIn();
            uiController.StopTime();
            GameManager.Instance.isPaused = true;
        }


        else if (!isTutorial && !uiController.overlayActive && !GameManager.Instance.isPaused && !bikeState.hasFinishedLevel)
        {
            uiController.PauseTweenIn();
            uiController.StopTime();
            GameManager.Instance.isPaused = true;
        }

        

        

    }


    /// <summary>
    /// Restores normal time and closes the menu that matches the current mode: the tutorial menu or
    /// the normal one.
    /// </summary>
    public void ResumeButtonPressed()
	{
		Time.timeScale = 1;



		
        if(isTutorial)
            uiController.TweenOutMenuForTutorial();
        else
            uiController.TweenOutMenu();
		GameManager.Instance.isPaused = false;

	}

	/// <summary>
	/// Stops every coroutine on this component, which includes pending pump, tap and boost timers,
	/// and restores timeScale before loading. levelToLoad is set to the previous scene before the
	/// intermediate "Loading Scene" is loaded.
	/// </summary>
	public void LevelSelectButtonPressed()
	{
		AchievementManager.Instance.Reset();
		StopAllCoroutines ();
        uiController.ClearMessageQueue();
		Time.timeScale = 1;

		GameManager.Instance.levelToLoad  = GameManager.Instance.PreviousScene;
		GameManager.Instance.isPaused     = false;

		Application.LoadLevel("Loading Scene"); 
     

    }


    /// <summary>
    /// Chooses the entry after the current level in GameManager's level list. With list [A, B, C]
    /// and current B at index 1, the next level is C. If the current level is C, 2 &lt; 2 fails, so
    /// nextLevel stays empty and is still stored and passed on. If the current level is not in the
    /// list, IndexOf gives -1, so the first entry is chosen.
    /// </summary>
    public void NextLevelButtonPressed()
    {
        AchievementManager.Instance.Reset();
        StopAllCoroutines();
        uiController.ClearMessageQueue();
        string nextLevel = string.Empty;
        List<string> currentLevelList = GameManager.Instance.ReturnCurrentLevelList();
        int currentLevelIndex = currentLevelList.IndexOf(GameManager.Instance.levelIdentifier);
        
        if (currentLevelIndex < currentLevelList.Count - 1)
        {
            nextLevel = currentLevelList[currentLevelIndex + 1];
        }

        
        GameManager.Instance.lastPlayedLevel = GameManager.Instance.levelIdentifier;
        GameManager.Instance.levelIdentifier = nextLevel;

        GameManager.Instance.shouldDisplayInfoAtStart = true;
        GameManager.Instance.levelToLoad = GameManager.Instance.ReturnChallengesForLevel(nextLevel).levelFileName;
        GameManager.Instance.SetCurrentChallenges(nextLevel);

        Application.LoadLevel("Loading Scene");
        
        Time.timeScale = 1;
        GameManager.Instance.isPaused = false;


        
    }

    public void ReplayButtonPressed()
    {
         


    }

    /// <summary>
    /// restartCtrl is set so that restartInput treats this restart as already handled until the
    /// restart input is released. The UI reset runs both before and after ResetInputs.
    /// </summary>
    public void RestartButtonPressed()
    {
        Time.timeScale = 1;
     
        uiController.Reset();

        Time.timeScale = 1;
        GameManager.Instance.isPaused = false;
        restartCtrl = true;
        ResetInputs();
        uiController.Reset();
        levelGameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);//Tell the level to reset

    }

    public void MainMenuButtonPressed()
    {
        AchievementManager.Instance.Reset();
      
        StopAllCoroutines();
        uiController.ClearMessageQueue();
        Time.timeScale = 1;

        GameManager.Instance.levelToLoad = "Main Menu";
        GameManager.Instance.isPaused = false;

        Application.LoadLevel("Loading Scene");



    }

    /// <summary>
    /// Does the same as RestartButtonPressed, except that the level's Reset message is sent before
    /// the inputs are reset.
    /// </summary>
    public void RestartTutorialButtonPressed()
    {
        AchievementManager.Instance.Reset();
      
        Time.timeScale = 1;
        GameManager.Instance.isPaused = false;
 
        uiController.Reset();

        levelGameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);
        restartCtrl = true;
        ResetInputs();
        uiController.Reset();
    }

    /// <summary>
    /// Maps tutorial_1 to tutorial_4 onto the next tutorial. In tutorial_5 or any other scene,
    /// levelToLoad is left as it was before the loading scene is opened.
    /// </summary>
    public void SkipTutorialButtonPressed()
    {
        AchievementManager.Instance.Reset();
        
        Time.timeScale = 1;
        GameManager.Instance.isPaused = false;
        GameManager.Instance.tutorialDisplayInProgress = false;
        if (Application.loadedLevelName == "tutorial_1")
        {
            GameManager.Instance.levelToLoad = "tutorial_2";
        }
        else if (Application.loadedLevelName == "tutorial_2")
        {
            GameManager.Instance.levelToLoad = "tutorial_3";
        }
        else if (Application.loadedLevelName == "tutorial_3")
        {
            GameManager.Instance.levelToLoad = "tutorial_4";
        }

        else if (Application.loadedLevelName == "tutorial_4")
        {
            GameManager.Instance.levelToLoad = "tutorial_5";
        }
        Application.LoadLevel("Loading Scene");
    }

    /// <summary>
    /// Uses the same scene mapping as SkipTutorialButtonPressed, and the same rule when no name
    /// matches.
    /// </summary>
    public void NextTutorialButtonPressed()
    {
        AchievementManager.Instance.Reset();
       
        Time.timeScale = 1;
        GameManager.Instance.isPaused = false;
        GameManager.Instance.tutorialDisplayInProgress = false;
        if (Application.loadedLevelName == "tutorial_1")
        {
            GameManager.Instance.levelToLoad = "tutorial_2";
        }
        else if (Application.loadedLevelName == "tutorial_2")
        {
            GameManager.Instance.levelToLoad = "tutorial_3";
        }
        else if (Application.loadedLevelName == "tutorial_3")
        {
            GameManager.Instance.levelToLoad = "tutorial_4";
        }

        else if (Application.loadedLevelName == "tutorial_4")
        {
            GameManager.Instance.levelToLoad = "tutorial_5";
        }
        Application.LoadLevel("Loading Scene");
    }

    public void TutorialDismissButtonPressed()
    {
        uiController.TutorialTweenOut();

    }

    /// <summary>
    /// Resets the UI and the inputs like a restart, but sends no Reset message to the level.
    /// </summary>
    public void TutorialResetToNextSectionButtonPressed()
    {
        AchievementManager.Instance.Reset();
     
        Time.timeScale = 1;
        uiController.Reset();
        GameManager.Instance.isPaused = false;
        restartCtrl = true;
        ResetInputs();
        uiController.Reset();
    }


    /// <summary>
    /// Fades the controls out. Every button is force-released so that none stays pressed. Pause,
    /// restart and help colliders go off at once and the rest one frame later. Pending enable
    /// coroutines are stopped so they cannot switch colliders back on after this.
    /// </summary>
    public void DisableButtonsWithAlphaTween()
    {
     
        GameManager.Instance.inGameButtonsEnabled = false;



       
        pumpButton.ForceRelease();
        spinButton.ForceRelease();
        trickModifierButton.ForceRelease();
        restartButton.ForceRelease();
        pauseButton.ForceRelease();
        helpButton.ForceRelease();
        stopRecordingButton.ForceRelease();

        pause_buttonCollider.enabled = false;
        restart_buttonCollider.enabled = false;
        help_ButtonCollider.enabled = false;

        StopCoroutine("EnableButtonCollidersWithSmallDelay");
        StopCoroutine("enableButtonsWithDelay");
        StartCoroutine("DisableButtonsWithDelay");
     
        // Both panels fade by playing their alpha tweens in reverse.
        InGameUIPanelAlphaTween.enabled = false;
        InGameUIPanelAlphaTween.PlayReverse();

        JoystickAlpha.enabled = false;
        JoystickAlpha.PlayReverse();
      

    }



    /// <summary>
    /// Disables like DisableButtonsWithAlphaTween, but instead of fading it snaps both tweens to
    /// their starting values. It does this only when the panel alpha is not already 0.
    /// </summary>
    public void DisableButtonsAndAlphaImmediate()
    {



        GameManager.Instance.inGameButtonsEnabled = false;


        pumpButton.ForceRelease();
        spinButton.ForceRelease();
        trickModifierButton.ForceRelease();
        restartButton.ForceRelease();
        pauseButton.ForceRelease();
        helpButton.ForceRelease();
        stopRecordingButton.ForceRelease();

        StopCoroutine("EnableButtonCollidersWithSmallDelay");
        StartCoroutine("DisableButtonsWithDelay");

        if(InGameUIPanel.GetComponent<UIPanel>().alpha != 0)
        {
             
            JoystickAlpha.PlayForward();
            JoystickAlpha.ResetToBeginning();
            

            InGameUIPanelAlphaTween.PlayForward();
            InGameUIPanelAlphaTween.ResetToBeginning();
        }
  

    }


    public void ForceReleasePump()
    {
        pumpButton.ForceRelease();
    }

    public void EnablePumpCollider()
    {
        pump_buttonCollider.enabled = true;
    }

    public void DisablePumpCollider()
    {
        pump_buttonCollider.enabled = false;
    }

    /// <summary>
    /// Hides the controls at level start without force-releasing the buttons or changing
    /// inGameButtonsEnabled.
    /// </summary>
    public void DisableButtonsStartOfLevel()
    {
        StartCoroutine("DisableButtonsWithDelay");
        JoystickAlpha.PlayReverse();
        InGameUIPanelAlphaTween.PlayReverse();

    }

     /// <summary>
     /// Waits one frame, then turns off all eight button colliders.
     /// </summary>
     IEnumerator DisableButtonsWithDelay()
     {

        yield return null;

        stopRecordingButtonCollider.enabled = false;

        joystickOuterCollider.enabled      = false;
        pump_buttonCollider.enabled        = false;
        pause_buttonCollider.enabled       = false;
        restart_buttonCollider.enabled     = false;
        spin_buttonCollider.enabled        = false;
        button_One_UpCollider.enabled      = false;
        help_ButtonCollider.enabled        = false;

     }


    /// <summary>
    /// Restores the restart sprite alpha and clears the pressed state of help, restart and pause,
    /// then fades the panels in. The colliders come back 0.1 s later through
    /// EnableButtonCollidersWithSmallDelay.
    /// </summary>
    public void enableButtons()
    {
        restartButtonSprite.alpha = 1;
        GameManager.Instance.inGameButtonsEnabled = true;


        helpButton.ForceRelease();
        restartButton.ForceRelease();
        pauseButton.ForceRelease();


        InGameUIPanelAlphaTween.PlayForward();
        JoystickAlpha.PlayForward();

        StartCoroutine("EnableButtonCollidersWithSmallDelay");
     
    }

     IEnumerator EnableButtonCollidersWithSmallDelay()
     {

         yield return new WaitForSeconds(.1f);
         stopRecordingButtonCollider.enabled = true;

         joystickOuterCollider.enabled = true;
         pump_buttonCollider.enabled = true;

         pause_buttonCollider.enabled = true;
         restart_buttonCollider.enabled = true;
         spin_buttonCollider.enabled = true;
         button_One_UpCollider.enabled = true;

         help_ButtonCollider.enabled = true;
     }
    
    /// <summary>
    /// The enabled flag is set at once, but the panels and colliders only return after t seconds.
    /// </summary>
    public IEnumerator enableButtonsWithDelay(float t)
    {
  
        GameManager.Instance.inGameButtonsEnabled = true;
        yield return  new WaitForSeconds(t);

        enableButtons();
     
    }

    public void DisableSpinButton() 
    {
        spinButton.enabled = false;
    }

    public void DisableAltTrickToggle()
    {
        trickModifierButton.enabled = false;
    }

    public void DisableJoystick()
    {
        joystick.enabled = false;
    }


    /// <summary>
    /// Waits 0.6 s. If it is not stopped first, it ends by setting pumpHeldForTime.
    /// </summary>
    IEnumerator PumpHeldForTimeTimer()
    {

        pumpHeldForTimeActive = true;

        yield return new WaitForSeconds(.6f);


        pumpHeldForTimeActive = false;
      

        pumpHeldForTime = true;

    }

    /// <summary>
    /// Clears both held flags and cancels any running hold timer.
    /// </summary>
    public void StopPumpHeldTimer()
    {
        pumpHeldForTime = false;
        pumpHeldForTimeActive = false;
        StopCoroutine("PumpHeldForTimeTimer");
    }

    /// <summary>
    /// Handles four things in order: the 0.6 s hold timer, double-tap detection, press, and release
    /// with its 0.19 s follow-up.
    /// </summary>
    void PumpInput()
    {
        if (Input.GetButton("Pump") || pumpButton.Pressed)
        {
            // This is true when at least one wheel is grounded. The hold timer is not started on a
            // manual pad.
            if (!bikeState.fwInAir || !bikeState.bwInAir)//On the ground
            {
                if (!pumpHeldForTimeActive && !pumpHeldForTime && !bikeState.isOnManualPad)
                {
                    StartCoroutine("PumpHeldForTimeTimer");
                }
            }
          
            
        }

        
        // A second press within 0.15 s of the first sets pumpDoubleTap for 0.4 s. For example,
        // presses at 0 s and 0.1 s make a double tap, but a second press at 0.2 s just starts a
        // new tap window.
        if (pumpButton.PressBeganThisFrame || Input.GetButtonDown("Pump"))
        {
            if (!pumpTapTimerActive)
            {
                StartCoroutine("PumpTapTimer");
            }

            else if(pumpTapTimerActive)
            {
                pumpDoubleTap = true;
                pumpTapTimerActive = false;
                StartCoroutine("DisableDoubleTapPump");
                StopCoroutine("PumpTapTimer");
            }
        }
      
        if (Input.GetButton("Pump") || pumpButton.Pressed)//On tap or mouse key down or pump button
        {

            // On the first held frame, pump turns on and any pending PumpTimer is cancelled. The
            // return skips the release checks for that frame only.
            if (!pumpCtrl)
            {
                pumpCtrl = true;            //Set to pump trigger  

                if (pumpDelayTimerActive)
                {
                    StopCoroutine("PumpTimer");
                }
                pumpDelayTimerActive = false;

                return;


            }


        }

        
        // When pump is released with both wheels in the air, it turns off at once and the hold
        // timer is cancelled.
        if (pumpCtrl && !Input.GetButton("Pump") && !pumpButton.Pressed && bikeState.bwInAir && bikeState.fwInAir)//Off tap or mouse button up
        {
            


            pumpCtrl = false;            //Turn pump off
            bikeState.isPumping = false;      //Pump AudioHandleVolume

            if (pumpDelayTimerActive)
            {
                StopCoroutine("PumpTimer");
            }
            
      
            pumpDelayTimerActive = false;

            StopPumpHeldTimer();

        }

        else if (pumpCtrl && !Input.GetButton("Pump") && !pumpButton.Pressed  && !pumpDelayTimerActive)
        {


            pumpCtrl = false;            //Turn pump off
            bikeState.isPumping = false;      //Pump AudioHandleVolume



            StartCoroutine("PumpTimer");

            StopPumpHeldTimer();
        }
        else if (bikeState.bwInAir && bikeState.fwInAir && pumpHeldForTimeActive)
        {
            StopPumpHeldTimer();
        }
    }

    IEnumerator PumpTapTimer()
    {
        pumpTapTimerActive = true;
        yield return  new WaitForSeconds(.15f);

        pumpTapTimerActive = false;
    }

    IEnumerator DisableDoubleTapPump()
    {
        yield return new WaitForSeconds(.4f);
        pumpDoubleTap = false;
    }

    IEnumerator PumpTimer()
    {


        pumpDelayTimerActive = true;
        yield return  new WaitForSeconds(.19f);

        bikeState.isPumping       = false;      //Pump AudioHandleVolume

        pumpCtrl             = false;            //Turn pump off
        pumpDelayTimerActive = false;
    }

	void restartInput()
	{
        // The Restart key counts while it is held, but the on-screen button counts only on
        // release. Restart is ignored after finishing or under an overlay.
        if(Input.GetButton("Restart") || restartButton.PressEndedThisFrame)
		{

           if (!restartCtrl && !bikeState.hasFinishedLevel && !uiController.overlayActive)
			{
				restartCtrl = true;
                ResetInputs();
                uiController.Reset();
                levelGameObject.SendMessage("Reset", SendMessageOptions.DontRequireReceiver);//Tell the level to reset
                // Returning keeps the latch from being cleared in the same frame it was set.
                return;
             
			}
		}

        if(restartCtrl && !Input.GetButton("Restart") && !restartButton.Pressed)//On tap or mouse button up
		{
			restartCtrl = false;
		}


	}

    void leaningInput()
    {
       
        // The accelerometer takes priority. The keyboard axis is used only when acceleration x is
        // exactly 0, as it is on devices without an accelerometer.
        if(Input.acceleration.x != 0)
        {
            leanCtrl = Input.acceleration.x;
        }
        
		else//Use the A/D or left right keys
        {
            leanCtrl = Input.GetAxis("Rotate") * 1.1f;
        }

      
      
        // Lean must come back within ±0.25 to re-arm. For example, lean 0 arms it, lean 0.5 fires
        // racer and disarms, staying at 0.5 does nothing, and lean 0.1 re-arms.
        if(leanCtrl > -.25f && leanCtrl < .25f && ! leanCtrlHasBeenMellow)
        {

            leanCtrlHasBeenMellow = true;

          
        }

        
        // Tilting right past 0.45 opens a racer window, and tilting left past -0.4 opens a boost
        // window. A tilt opposite to the window that is running cancels it and starts the other.
        if (leanCtrl > .45f && !racerTimerActive && !boostTimerActive && leanCtrlHasBeenMellow  && boostRacerUnlocked)
        {
            StartCoroutine("BoostAndRacerTimer", 2);
            leanCtrlHasBeenMellow = false;

        }

        else if (leanCtrl > .45f && boostTimerActive && leanCtrlHasBeenMellow && boostRacerUnlocked)
        {
            CancelBoostRacer();
            StartCoroutine("BoostAndRacerTimer", 2);
            leanCtrlHasBeenMellow = false;
            
        }

        


        else if (leanCtrl < -.4f && !boostTimerActive && !racerTimerActive && leanCtrlHasBeenMellow && boostRacerUnlocked)
        {
            StartCoroutine("BoostAndRacerTimer", 1);
            leanCtrlHasBeenMellow = false;
        }

        else if (leanCtrl < -.4f && racerTimerActive   && leanCtrlHasBeenMellow && boostRacerUnlocked)
        {
            CancelBoostRacer();
            StartCoroutine("BoostAndRacerTimer", 1);
            leanCtrlHasBeenMellow = false;
        }
        
        
     }

  

    void spinInput()
    {


        // Maps the -1..1 axis onto 0..1. An axis at rest reads 0, which maps to 0.5, so 0.5 is
        // reported as 0 until the axis has moved once.
        spinCtrl = (Input.GetAxis("360") + 1) / 2;       //Allow 360
        
        if (spinCtrl == .5f && !spinInitialised)
        {
            spinCtrl = 0;
        }
        else if (!spinInitialised)
        {
            spinInitialised = true;
        }


        
        
        // The x key and the spin button both override the axis with full spin.
        if (Input.GetKey("x"))                       //Test key for mobile joy
        {
            spinCtrl = 1;
        }
        if (spinButton.Pressed)
        {
           spinCtrl = 1;
        }

        
      

    }


  
   

    /// <summary>
    /// Returns true on any touch that began this frame, the W key going down, or a press beginning
    /// on the pump, spin or alt-trick button.
    /// </summary>
    public bool TouchDownThisFrame()
    {

        if (Input.touchCount > 0)
        {
            for (int i = 0; i < Input.touchCount; i ++ )
            {
                if (Input.GetTouch(i).phase.Equals(TouchPhase.Began))
                {
                    return true;
                }
            }
        }
               
        if(Input.GetKeyDown(KeyCode.W))
        {
            return true;
        }

        else if (pumpButton.PressBeganThisFrame || spinButton.PressBeganThisFrame || trickModifierButton.PressBeganThisFrame)
        {
            return true;
        }

        return false;
    }


}
