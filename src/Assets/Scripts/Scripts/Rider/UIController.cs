/*
 * Runs the in-game HUD for a riding scene built on NGUI tweens. Awake and Start look up scene
 * objects by name, so the scene hierarchy must contain every object they name. Awake runs first
 * and hides locked controls, then applies the saved button size. Short banner messages go through
 * one top-text slot, and any that arrive while it is busy wait in
 * GameManager.Instance.messageQueue until Update shows them. Pause, crash, tutorial, recording and
 * end-of-level overlays share the overlayActive and topTextVisible flags, Time.timeScale and
 * GameManager.Instance.isPaused, and each "tween out" method undoes what its "tween in" partner
 * set.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIController : MonoBehaviour
{
	public Camera UICamera;

	private UILabel trickList;

	private UILabel scoreText;

	private UILabel levelScore;

	private InGameMenuController menuController;

	private bikeState bikeState;

	private UIPanel challengePanel;

	private GameObject challengeText_In;

	private UIPanel trickHowToPanel;

	private GameObject trickHowToObject;

	private TweenPosition trickHowToTween;

	private UIPanel tutorialPanel;

	private GameObject tutorialObject;

	private GameObject tutorialOkayButton;

	private TweenPosition tutorialTween;

	/// <summary>
	/// Captured in Start before any tween moves the tutorial sprite, and restored by
	/// ResetAtEndOfFrame so each restart begins from the scene's original spot.
	/// </summary>
	private Vector3 initalTutorialPosition;

	private GameObject topText;

	private UITexture topTextBackground;

	private TweenTransform topTextTween;

	/// <summary>
	/// Filled once in Start; RandomPositiveMessage and RandomNegativeMessage read it, so neither
	/// may run before Start.
	/// </summary>
	private List<string> positiveMessages;

	private List<string> negativeMessages;

	private GameObject trickList_end;

	private GameObject middleText;

	private GameObject middleTextStartPos;

	private GameObject middleTextEndPos;

	private GameObject pauseButtonsPanel;

	private GameObject pauseButtonsPanel_start;

	private GameObject pauseButtonsPanel_end;

	private TweenPosition challengeNotificationObjTween;

	private UILabel challengeUnlockHeadline;

	private UILabel challengeUnlockDetails;

	private UIPanel recordingCompletePanel;

	private TweenPosition recordingCompleteTween;

	/// <summary>
	/// Update consumes these three flags one per frame, in the order trick score, level score,
	/// target trick, turning each into a ChallengeTextTweenIn call. ResetAtEndOfFrame clears them.
	/// </summary>
	private bool levelScoreQueued;

	private bool trickScoreQueued;

	private bool targetTrickQueued;

	/// <summary>
	/// Set by EnableEndOfLevelButtons and cleared by changeButtonOverlayBack.
	/// DisableEndOfLevelButtons reads it, so the restart/resume swap is only undone when it was
	/// actually applied.
	/// </summary>
	private bool endOfLevelButtonConfigActive;

	/// <summary>
	/// Found in Awake rather than Start because ScaleButtons, which Awake calls, already shrinks
	/// this object.
	/// </summary>
	private GameObject levelScoreObject;

	private GameObject trickListObject;

	private GameObject trickListObject2;

	private GameObject scoreTextObject;

	private GameObject playerObject;

	private inputManager inputManager;

	private TweenAlpha alphaTween;

	private trickController trickController;

	private Trick previousAirTrick;

	private AudioSource cheerNoise;

	private UISprite button_One_Up_Sprite;

	private UISprite button_One_Down_Sprite;

	private UISprite spinButtonSprite;

	private UISprite spinButtonSpritePressed;

	private GameObject fadeOutSprite;

	private GameObject joystickOuter;

	private GameObject joystickInner;

	private GameObject pause_button;

	private GameObject pause_button_pressed;

	private GameObject pump_button;

	private GameObject restart_button;

	private GameObject restart_button_large;

	private GameObject help_button_in_game;

	private GameObject help_button_in_game_pressed;

	private GameObject stop_recording_button;

	private GameObject record_button_bottom;

	private GameObject skip_tutorial_button;

	private GameObject tutorial_select_button;

	private GameObject restartTutorialButton;

	private GameObject nextTutorialButton;

	private VCButtonBase pauseButton_VC;

	private VCButtonBase helpButton_VC;

	private GameObject spin_button;

	private GameObject button_One_Up;

	private GameObject resume_button;

	private GameObject level_select_button;

	private GameObject next_level_button;

	private string unlockHeader;

	/// <summary>
	/// The strings and counters from here to numFrontflips are scratch buffers for
	/// CreateCurrentTrickText. That method resets them on every call, so they carry nothing between
	/// calls.
	/// </summary>
	private string unlockDetails = string.Empty;

	private string finalText = string.Empty;

	private string currentTrickText = string.Empty;

	private string spinText = string.Empty;

	private string backflipText = string.Empty;

	private string frontflipText = string.Empty;

	private string segmentContinutation = string.Empty;

	private float uiScale;

	private int numSpins;

	private int numBackflips;

	private int numFrontflips;

	/// <summary>
	/// Values are 1 for the normal sprite and 2 for the alternate sprite. Comparing against them
	/// lets the per-frame toggles write spriteName only when the state actually changes.
	/// </summary>
	private int currentTrickModifierTexture = 1;

	private int currentSpinTexture = 1;

	public VCButtonBase trickModifierButton;

	private bool isTutorialLevel;

	/// <summary>
	/// A value of 1 means SetTrickScore shows the bare score. Any other value appends an " xN.N"
	/// suffix.
	/// </summary>
	private float trickMultiplier = 1f;

	/// <summary>
	/// Set by PauseMenuMessage and cleared only when the top text finishes leaving. This keeps
	/// repeated calls from stacking the same pause message.
	/// </summary>
	private bool pauseMessageVisible;

	/// <summary>
	/// The first tutorial slide-in waits 0.2 s, and later ones wait 0.1 s.
	/// </summary>
	private bool tutorialFirstDisplay = true;

	private bool saveButtonHasBeenPressed;

	private requestCameraRollPermission cameraRollPermissionController;

	private bool shouldSaveVideoOnResume;

	/// <summary>
	/// True when the saved graphicsQuality pref is 1. In that case the trick list skips alpha fades
	/// and is simply set or cleared.
	/// </summary>
	private bool qualitySettingsAreLow;

	public bool tutorialPanelIsVisible { get; set; }

	/// <summary>
	/// True from TopTextTweenIn until a tween-out coroutine finishes. While it is true, new
	/// messages are queued instead of shown.
	/// </summary>
	public bool topTextVisible { get; set; }

	/// <summary>
	/// Marks that some modal overlay (pause, crash, end of level, tutorial, how-to) is on screen.
	/// ResetAtEndOfFrame uses it to decide whether the pause menu must be slid away.
	/// </summary>
	public bool overlayActive { get; set; }

	/// <summary>
	/// The order matters: GetUIButtons fills the references that SetButtonsEnabled and
	/// ApplyButtonSize then change.
	/// </summary>
	private void Awake()
	{
		GetUIButtons();
		SetButtonsEnabled();
		ApplyButtonSize();
	}

	private void Start()
	{
		// Drops messages left in the shared GameManager queue from an earlier scene, so they are
		// not shown in this one.
		ClearMessageQueue();
		GameManager.Instance.topTextShouldBeOrange = false;
		// PlayerPrefs.GetInt returns 0 for a missing key, so only an explicit 1 selects the
		// low-quality path.
		if (PlayerPrefs.GetInt("graphicsQuality") == 1)
		{
			qualitySettingsAreLow = true;
		}
		trickHowToPanel = GameObject.Find("Trick Display Panel").GetComponent<UIPanel>();
		trickHowToObject = GameObject.Find("Trick How To Sprite");
		trickHowToTween = trickHowToObject.GetComponent<TweenPosition>();
		tutorialPanel = GameObject.Find("Tutorial Panel").GetComponent<UIPanel>();
		tutorialObject = GameObject.Find("Trick Sprite");
		tutorialTween = tutorialObject.GetComponent<TweenPosition>();
		tutorialOkayButton = GameObject.Find("Tutorial Okay Button");
		tutorialPanelIsVisible = false;
		initalTutorialPosition = tutorialObject.transform.position;
		cheerNoise = GetComponent<AudioSource>();
		menuController = GameObject.Find("Middle Text").GetComponent<InGameMenuController>();
		middleText = GameObject.Find("Middle Text");
		middleTextStartPos = GameObject.Find("Middle Text Start Position");
		middleTextEndPos = GameObject.Find("Middle Text End Position");
		topText = GameObject.Find("2. Top Text");
		topTextBackground = GameObject.Find("Top Text Sprite").GetComponent<UITexture>();
		topTextTween = topText.GetComponent<TweenTransform>();
		challengePanel = GameObject.Find("Unlock Panel").GetComponent<UIPanel>();
		challengeNotificationObjTween = GameObject.Find("Challenge BG").GetComponent<TweenPosition>();
		challengeUnlockHeadline = GameObject.Find("Unlock Title").GetComponent<UILabel>();
		challengeUnlockDetails = GameObject.Find("Unlock Details").GetComponent<UILabel>();
		recordingCompletePanel = GameObject.Find("Recording Panel").GetComponent<UIPanel>();
		recordingCompleteTween = GameObject.Find("Recording BG").GetComponent<TweenPosition>();
		pauseButtonsPanel = GameObject.Find("Pause Buttons");
		pauseButtonsPanel_start = GameObject.Find("Pause Buttons Start Position");
		pauseButtonsPanel_end = GameObject.Find("Pause Buttons End Position");
		trickListObject = GameObject.Find("trickList1");
		scoreTextObject = GameObject.Find("scoreText");
		trickList = trickListObject.GetComponent<UILabel>();
		trickList_end = GameObject.Find("trickList_end");
		scoreText = scoreTextObject.GetComponent<UILabel>();
		// levelScoreObject was found in Awake, so it is already set here.
		levelScore = levelScoreObject.GetComponent<UILabel>();
		challengeText_In = GameObject.Find("challengeText_In");
		playerObject = GameObject.Find("2. Player");
		inputManager = playerObject.GetComponent<inputManager>();
		bikeState = playerObject.GetComponent<bikeState>();
		// The trick list's alpha tween is pinned to fade from 0 to 1. TrickTweenIn and
		// TrickTweenOutWithDelay then drive the label's alpha through TweenAlpha.Begin.
		alphaTween = trickList.GetComponent<TweenAlpha>();
		alphaTween.from = 0f;
		alphaTween.to = 1f;
		fadeOutSprite = GameObject.Find("FadeOutSprite");
		fadeOutSprite.GetComponent<UISprite>().alpha = 0f;
		SetupPositiveMessages();
		SetupNegativeMessages();
		// The GameManager flag is consumed once. The level-details panel is placed on screen
		// without a tween, with time frozen and the game marked paused. TweenOutStartDetails later
		// undoes all three.
		if (GameManager.Instance.shouldDisplayInfoAtStart)
		{
			GameManager.Instance.shouldDisplayInfoAtStart = false;
			StopTime();
			StartOfLevelDetailsImmediate();
			GameManager.Instance.isPaused = true;
		}
		// isTutorialLevel must be set before the two checks below.
		// TutorialSpecificComponentChanges decides from the scene name itself and does nothing in
		// other scenes.
		SetIsTutorialLevelBool();
		TutorialSpecificComponentChanges();
		if (isTutorialLevel)
		{
			// The tutorial opening title is deferred to the end of the first frame, after the
			// other objects' Start methods have run.
			inputManager.DisableButtonsAndAlphaImmediate();
			StartCoroutine("DisplayTutorialMessageAtEndOfFrame");
		}
		if (!isTutorialLevel)
		{
			// Outside the five tutorial scenes the tutorial panel is destroyed outright.
			// UnloadUnusedAssets then frees assets that no longer have a reference.
			NGUITools.DestroyImmediate(tutorialPanel.gameObject);
			Resources.UnloadUnusedAssets();
		}
	}

	/// <summary>
	/// Exactly five scene names count as tutorials, and every other scene clears the flag.
	/// </summary>
	private void SetIsTutorialLevelBool()
	{
		if (Application.loadedLevelName == "tutorial_1")
		{
			isTutorialLevel = true;
		}
		else if (Application.loadedLevelName == "tutorial_2")
		{
			isTutorialLevel = true;
		}
		else if (Application.loadedLevelName == "tutorial_3")
		{
			isTutorialLevel = true;
		}
		else if (Application.loadedLevelName == "tutorial_4")
		{
			isTutorialLevel = true;
		}
		else if (Application.loadedLevelName == "tutorial_5")
		{
			isTutorialLevel = true;
		}
		else
		{
			isTutorialLevel = false;
		}
	}

	/// <summary>
	/// Shows the tutorial's numbered title once the frame has rendered. The 0.75 s delay is counted
	/// in real seconds by TweenTopTextWithDelay, so it still runs if time is frozen.
	/// </summary>
	private IEnumerator DisplayTutorialMessageAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		if (Application.loadedLevelName == "tutorial_1")
		{
			TopTextTweenIn("1/5. PUMPING", 0.75f);
		}
		else if (Application.loadedLevelName == "tutorial_2")
		{
			TopTextTweenIn("2/5. SPINNING", 0.75f);
		}
		else if (Application.loadedLevelName == "tutorial_3")
		{
			TopTextTweenIn("3/5. SIMPLE TRICKS", 0.75f);
		}
		else if (Application.loadedLevelName == "tutorial_4")
		{
			TopTextTweenIn("4/5. ADVANCED TRICKS", 0.75f);
		}
		else if (Application.loadedLevelName == "tutorial_5")
		{
			TopTextTweenIn("5/5. GRINDS & MANUALS", 0.75f);
		}
	}

	private void Update()
	{
		// Both sprite toggles run every frame but only write sprite names when the input or bike
		// state differs from the texture already shown.
		trickModifierToggle();
		SpinModifierToggle();
		// Drains at most one queued message per frame, and only when the top slot is free and the
		// unlock panel is not open. Each entry's Key is the text and its Value the delay. Example:
		// a message queued behind a visible one is shown in the first frame after topTextVisible
		// goes false.
		if (!topTextVisible && !challengePanel.enabled && GameManager.Instance.messageQueue.Count > 0)
		{
			TopTextTweenIn(GameManager.Instance.messageQueue[0].Key, GameManager.Instance.messageQueue[0].Value);
			GameManager.Instance.messageQueue.RemoveAt(0);
		}
		// At most one challenge banner is started per frame. A second pending flag waits for a
		// later frame, and its banner is then queued behind the first through TopTextTweenIn.
		if (levelScoreQueued || trickScoreQueued || targetTrickQueued)
		{
			if (trickScoreQueued)
			{
				ChallengeTextTweenIn(1);
				trickScoreQueued = false;
			}
			else if (levelScoreQueued)
			{
				ChallengeTextTweenIn(2);
				levelScoreQueued = false;
			}
			else if (targetTrickQueued)
			{
				ChallengeTextTweenIn(3);
				targetTrickQueued = false;
			}
		}
	}

	private void SetupPositiveMessages()
	{
		positiveMessages = new List<string>();
		positiveMessages.Add("Hell yeah!");
		positiveMessages.Add("Nice work!");
		positiveMessages.Add("Killed it!");
		positiveMessages.Add("Nailed it!");
		positiveMessages.Add("Super awesome!");
		positiveMessages.Add("The dopest!");
		positiveMessages.Add("Terrific!");
		positiveMessages.Add("Excellent!");
		positiveMessages.Add("Owned it!");
		positiveMessages.Add("Insane!");
		positiveMessages.Add("Shut it down!");
		positiveMessages.Add("Smashed it!");
		positiveMessages.Add("Shut. it. down.");
		positiveMessages.Add("Outstanding!");
		positiveMessages.Add("Dope!");
		positiveMessages.Add("Trails BOSS!");
		positiveMessages.Add("Killer!");
		positiveMessages.Add("Sick!");
		positiveMessages.Add("Aced it!");
		positiveMessages.Add("Stoked!");
		positiveMessages.Add("Psyched!");
	}

	private void SetupNegativeMessages()
	{
		negativeMessages = new List<string>();
		negativeMessages.Add("Not cool!");
		negativeMessages.Add("Oh man. Ouch!");
		negativeMessages.Add("Unbelievable!");
		negativeMessages.Add("Grand slam!");
		negativeMessages.Add("Wipe out!");
		negativeMessages.Add("Smack down!");
		negativeMessages.Add("Punished!");
		negativeMessages.Add("Slamm-o!");
		negativeMessages.Add("Insta-slam!");
		negativeMessages.Add("Super bad!");
		negativeMessages.Add("Megastack!");
		negativeMessages.Add("#schoolboy");
		negativeMessages.Add("Yikes!");
		negativeMessages.Add("#notpumped");
		negativeMessages.Add("Real life doesn't have restarts!");
		negativeMessages.Add("Chills not skills!");
		negativeMessages.Add("One more go?");
		negativeMessages.Add("Go big or go home!");
		negativeMessages.Add("You crashed. LOL!");
		negativeMessages.Add("Stop! You're gunna get hurt!");
		negativeMessages.Add("It's all about the nosedive!");
		negativeMessages.Add("Needs more swagger!");
		negativeMessages.Add("Get to the chopper!");
		negativeMessages.Add("Keep it tight!");
		negativeMessages.Add("Fire it out!");
		negativeMessages.Add("Strictly for the hardcore!");
		negativeMessages.Add("Man overboard!");
		negativeMessages.Add("Antipsyched!");
		negativeMessages.Add("Stacked it!");
	}

	/// <summary>
	/// Random.Range with int bounds excludes the upper bound, so the index always falls within the
	/// list's range.
	/// </summary>
	private string RandomNegativeMessage()
	{
		int index = UnityEngine.Random.Range(0, negativeMessages.Count);
		return negativeMessages[index];
	}

	private string RandomPositiveMessage()
	{
		int index = UnityEngine.Random.Range(0, positiveMessages.Count);
		return positiveMessages[index];
	}

	/// <summary>
	/// Tailors controls per tutorial. tutorial_1 hides the joystick, alt-trick and spin buttons and
	/// the help button, and keeps the pause sprites visible but their collider off. tutorial_2 also
	/// enables the pause collider and leaves spin alone. tutorial_3 only enables help and hides the
	/// alt-trick button. Any other scene is left untouched. ResetAtEndOfFrame re-applies this.
	/// </summary>
	private void TutorialSpecificComponentChanges()
	{
		if (Application.loadedLevelName == "tutorial_1")
		{
			pauseButton_VC.enabled = true;
			helpButton_VC.enabled = false;
			help_button_in_game.GetComponent<UISprite>().enabled = false;
			help_button_in_game_pressed.GetComponent<UISprite>().enabled = false;
			help_button_in_game.GetComponent<BoxCollider>().enabled = false;
			pause_button.GetComponent<UISprite>().enabled = true;
			pause_button_pressed.GetComponent<UISprite>().enabled = true;
			pause_button.GetComponent<BoxCollider>().enabled = false;
			inputManager.DisableJoystick();
			joystickOuter.GetComponent<UISprite>().alpha = 0f;
			joystickInner.GetComponent<UISprite>().alpha = 0f;
			inputManager.DisableAltTrickToggle();
			button_One_Up_Sprite.alpha = 0f;
			button_One_Down_Sprite.alpha = 0f;
			inputManager.DisableSpinButton();
			spinButtonSprite.alpha = 0f;
		}
		else if (Application.loadedLevelName == "tutorial_2")
		{
			pauseButton_VC.enabled = true;
			helpButton_VC.enabled = false;
			help_button_in_game.GetComponent<UISprite>().enabled = false;
			help_button_in_game_pressed.GetComponent<UISprite>().enabled = false;
			help_button_in_game.GetComponent<BoxCollider>().enabled = false;
			pause_button.GetComponent<UISprite>().enabled = true;
			pause_button_pressed.GetComponent<UISprite>().enabled = true;
			pause_button.GetComponent<BoxCollider>().enabled = true;
			inputManager.DisableJoystick();
			joystickOuter.GetComponent<UISprite>().alpha = 0f;
			joystickInner.GetComponent<UISprite>().alpha = 0f;
			inputManager.DisableAltTrickToggle();
			button_One_Up_Sprite.alpha = 0f;
			button_One_Down_Sprite.alpha = 0f;
		}
		else if (Application.loadedLevelName == "tutorial_3")
		{
			pauseButton_VC.enabled = true;
			helpButton_VC.enabled = true;
			pause_button.GetComponent<UISprite>().enabled = true;
			pause_button_pressed.GetComponent<UISprite>().enabled = true;
			pause_button.GetComponent<BoxCollider>().enabled = true;
			inputManager.DisableAltTrickToggle();
			button_One_Up_Sprite.alpha = 0f;
			button_One_Down_Sprite.alpha = 0f;
		}
	}

	public void FadeOutButtons()
	{
		inputManager.DisableButtonsWithAlphaTween();
	}

	/// <summary>
	/// overlayActive is raised before the panel and its tween are enabled, so other code sees an
	/// overlay as soon as the slide-in starts.
	/// </summary>
	public void TrickHowToTweenIn()
	{
		FadeOutButtons();
		overlayActive = true;
		trickHowToPanel.enabled = true;
		trickHowToTween.enabled = true;
		trickHowToTween.PlayForward();
	}

	/// <summary>
	/// Time scale and pause state are restored at once, before the delayed panel disable.
	/// WaitForSeconds counts scaled time, so that wait could not finish while time was frozen.
	/// Buttons come back 0.15 s later, and the displayed menu info is only reset outside tutorials.
	/// </summary>
	public void TrickHowToTweenOut()
	{
		trickHowToTween.PlayReverse();
		Time.timeScale = 1f;
		GameManager.Instance.isPaused = false;
		StartCoroutine(inputManager.enableButtonsWithDelay(0.15f));
		if (!isTutorialLevel)
		{
			menuController.ResetDisplayedInfo();
		}
		StartCoroutine("DisableTrickHowToPanelWithDelay");
	}

	/// <summary>
	/// The 0.4 s wait lets the reverse slide play out before the panel and tween are switched off.
	/// </summary>
	private IEnumerator DisableTrickHowToPanelWithDelay()
	{
		yield return new WaitForSeconds(0.4f);
		overlayActive = false;
		trickHowToPanel.enabled = false;
		trickHowToTween.enabled = false;
	}

	/// <summary>
	/// If isMidLevel is false, the okay button is hidden and unclickable and time keeps running. If
	/// it is true, the button is shown and time is stopped and marked paused until
	/// TutorialTweenOut. ignoreTimeScale lets the slide to (0, 20, 0) animate even at time scale 0.
	/// </summary>
	private IEnumerator TutorialTweeninAtEndOfFrame(bool isMidLevel)
	{
		yield return new WaitForEndOfFrame();
		if (!isMidLevel)
		{
			tutorialOkayButton.collider.enabled = false;
			tutorialOkayButton.GetComponent<UILabel>().enabled = false;
		}
		else
		{
			tutorialOkayButton.collider.enabled = true;
			tutorialOkayButton.GetComponent<UILabel>().enabled = true;
			StopTime();
			GameManager.Instance.isPaused = true;
		}
		FadeOutButtons();
		tutorialPanel.enabled = true;
		if (tutorialFirstDisplay)
		{
			tutorialTween = TweenPosition.Begin(tutorialObject, 0.3f, new Vector3(0f, 20f, 0f));
			tutorialTween.delay = 0.2f;
			tutorialTween.ignoreTimeScale = true;
			tutorialFirstDisplay = false;
		}
		else
		{
			tutorialTween = TweenPosition.Begin(tutorialObject, 0.3f, new Vector3(0f, 20f, 0f));
			tutorialTween.delay = 0.1f;
			tutorialTween.ignoreTimeScale = true;
		}
	}

	public void TutorialTweenIn(bool isMidLevel)
	{
		StartCoroutine(TutorialTweeninAtEndOfFrame(isMidLevel));
	}

	/// <summary>
	/// Slides the tutorial sprite to (0, 800, 0) in 0.2 s on real time. FinishTransition is
	/// registered as a one-shot finish callback and clears the visibility flags. Time is ramped
	/// back up only when no tutorial display is still in progress.
	/// </summary>
	public void TutorialTweenOut()
	{
		tutorialTween = TweenPosition.Begin(tutorialObject, 0.2f, new Vector3(0f, 800f, 0f));
		tutorialTween.delay = 0.01f;
		EventDelegate.Add(tutorialTween.onFinished, FinishTransition, true);
		tutorialTween.ignoreTimeScale = true;
		if (topTextVisible)
		{
			TopTextTweenOutNow();
		}
		if (!GameManager.Instance.tutorialDisplayInProgress)
		{
			SpeedUpTime();
			GameManager.Instance.isPaused = false;
			StartCoroutine(inputManager.enableButtonsWithDelay(0f));
		}
	}

	/// <summary>
	/// Also removes itself explicitly. ResetAtEndOfFrame performs the same removal, so a reset
	/// during the slide-out leaves no callback behind.
	/// </summary>
	private void FinishTransition()
	{
		EventDelegate.Remove(tutorialTween.onFinished, FinishTransition);
		overlayActive = false;
		tutorialPanelIsVisible = false;
	}

	public void DisableRecordButton()
	{
		record_button_bottom.GetComponent<UIButton>().isEnabled = false;
	}

	/// <summary>
	/// Clears the recording flag and waits one frame before clearing the top text and message queue
	/// and restoring the normal button set.
	/// </summary>
	public IEnumerator RecordingFinishedMidGameTweenIn()
	{
		GameManager.Instance.recordingInProgress = false;
		yield return null;
		TopTextTweenOutNow();
		ClearMessageQueue();
		inputManager.SwitchToNormalButtons();
	}

	/// <summary>
	/// After a crash, the negative message gets 2 s before the buttons change. Otherwise the wait
	/// is 1.5 s. Both waits use scaled time.
	/// </summary>
	public IEnumerator RecordingFinishedTweenIn(string headline, string details)
	{
		GameManager.Instance.recordingInProgress = false;
		TopTextTweenOutNow();
		ClearMessageQueue();
		if (bikeState.hasCrashed)
		{
			CrashMessage();
			yield return new WaitForSeconds(2f);
		}
		else
		{
			yield return new WaitForSeconds(1.5f);
		}
		inputManager.SwitchToNormalButtons();
	}

	public void SaveRecordedVideo()
	{
	}

	private IEnumerator SaveRecordedVideoAfterAuth()
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.15f));
	}

	private void OnApplicationPause(bool pause)
	{
	}

	public void DiscardRecordedVideo()
	{
		if (!shouldSaveVideoOnResume && !saveButtonHasBeenPressed)
		{
		}
	}

	public void CancelDeleteVideoIfQueued()
	{
		StopCoroutine("DeleteRecordedVideo");
	}

	public void DeleteVideoOnResume()
	{
		StartCoroutine("DeleteRecordedVideo");
	}

	public IEnumerator DeleteRecordedVideo()
	{
		yield return new WaitForSeconds(1.5f);
	}

	/// <summary>
	/// The panel's reverse tween switches to scaled time because time is set to 1 right after. The
	/// branch order is significant. An active bike that has neither finished nor crashed, and any
	/// inactive bike, both get buttons back. The finished-level branch is only reached while the
	/// bike is still active. A remaining crash case just hides the panel.
	/// </summary>
	public void DismissRecordingFinishedPanel()
	{
		recordingCompleteTween.ignoreTimeScale = false;
		recordingCompleteTween.PlayReverse();
		Time.timeScale = 1f;
		GameManager.Instance.isPaused = false;
		if (!bikeState.hasFinishedLevel && !bikeState.hasCrashed && bikeState.isActive)
		{
			inputManager.enableButtons();
			StartCoroutine("disableCrashRecordingPanelMidGame");
		}
		else if (!bikeState.isActive)
		{
			inputManager.enableButtons();
			StartCoroutine("disableCrashRecordingPanelMidGame");
		}
		else if (bikeState.hasFinishedLevel)
		{
			StartCoroutine("disableRecordingFinishedPanelWithDelay");
		}
		else
		{
			StartCoroutine("disableCrashRecordingFinishedPanelWithDelay");
		}
	}

	/// <summary>
	/// A pending unlock (non-empty unlockDetails) is shown first, and dismissing it starts the
	/// end-of-level sequence. Otherwise that sequence starts here, so both routes end in
	/// EndOfLevelTweenIn.
	/// </summary>
	private IEnumerator disableRecordingFinishedPanelWithDelay()
	{
		yield return new WaitForSeconds(0.4f);
		overlayActive = false;
		recordingCompletePanel.enabled = false;
		if (unlockDetails != string.Empty)
		{
			UnlockMessageTweenIn(unlockHeader, unlockDetails);
		}
		else
		{
			menuController.EndOfLevelSequence();
			StartCoroutine("EndOfLevelTweenIn");
		}
	}

	private IEnumerator disableCrashRecordingPanelMidGame()
	{
		yield return new WaitForSeconds(0.4f);
		overlayActive = false;
		recordingCompletePanel.enabled = false;
	}

	private IEnumerator disableCrashRecordingFinishedPanelWithDelay()
	{
		yield return new WaitForSeconds(0.4f);
		overlayActive = false;
		recordingCompletePanel.enabled = false;
	}

	/// <summary>
	/// The pending header and details are cleared so the same unlock is not shown again. While
	/// challengePanel is enabled, Update stops draining the message queue.
	/// </summary>
	public void UnlockMessageTweenIn(string headline, string details)
	{
		cheerNoise.Play();
		challengeUnlockHeadline.text = headline;
		challengeUnlockDetails.text = details;
		unlockHeader = string.Empty;
		unlockDetails = string.Empty;
		challengePanel.enabled = true;
		challengeNotificationObjTween.PlayForward();
		challengeNotificationObjTween.delay = 0f;
		challengeNotificationObjTween.enabled = true;
	}

	/// <summary>
	/// The unlock panel is disabled 0.5 s later, once its reverse slide has played. The
	/// end-of-level overlay starts immediately, alongside that slide.
	/// </summary>
	public void DismissUnlockMessage()
	{
		UnityEngine.Debug.Log("Dismiss Unlock Message");
		challengeNotificationObjTween.delay = 0f;
		challengeNotificationObjTween.PlayReverse();
		StartCoroutine("DisableChallengePanelWithDelay");
		menuController.EndOfLevelSequence();
		StartCoroutine(EndOfLevelTweenIn());
	}

	private IEnumerator DisableChallengePanelWithDelay()
	{
		yield return new WaitForSeconds(0.5f);
		challengePanel.enabled = false;
	}

	private IEnumerator DisableLevelDetailsWithDelay()
	{
		yield return new WaitForSeconds(0.5f);
		middleText.GetComponent<UIPanel>().enabled = false;
	}

	/// <summary>
	/// The pause-button panel slides in over 0.3 s and the positive banner appears after 0.4 s. The
	/// middle-text panel follows 0.1 s (scaled) later with a 0.35 s ease-out slide. All slides run
	/// between fixed start and end marker objects.
	/// </summary>
	public IEnumerator EndOfLevelTweenIn()
	{
		overlayActive = true;
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = true;
		EnableEndOfLevelButtons();
		TopTextTweenIn(RandomPositiveMessage(), 0.4f);
		TweenTransform pauseTween = TweenTransform.Begin(pauseButtonsPanel, 0.3f, pauseButtonsPanel_start.transform, pauseButtonsPanel_end.transform);
		pauseTween.method = UITweener.Method.EaseOut;
		yield return new WaitForSeconds(0.1f);
		middleText.GetComponent<UIPanel>().enabled = true;
		TweenTransform middleTextTween = TweenTransform.Begin(middleText, 0.35f, middleTextStartPos.transform, middleTextEndPos.transform);
		middleTextTween.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Same as the end-of-level sequence but without the middle-text panel, and with the tutorial
	/// button set.
	/// </summary>
	public void EndOfTutorialTweenIn()
	{
		overlayActive = true;
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = true;
		EnableEndOfTutorialButtons();
		TopTextTweenIn(RandomPositiveMessage(), 0.4f);
		TweenTransform pauseTween = TweenTransform.Begin(pauseButtonsPanel, 0.3f, pauseButtonsPanel_start.transform, pauseButtonsPanel_end.transform);
		pauseTween.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Non-tutorial crashes show restart in place of resume. Tutorial crashes get their own set
	/// with the restart-tutorial button highlighted.
	/// </summary>
	public void CrashTweenIn()
	{
		overlayActive = true;
		inputManager.DisableButtonsWithAlphaTween();
		if (!isTutorialLevel)
		{
			EnableEndOfLevelButtons();
		}
		else
		{
			EnableTutorialCrashButtons();
		}
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = true;
		TweenTransform pauseTween = TweenTransform.Begin(pauseButtonsPanel, 0.3f, pauseButtonsPanel_start.transform, pauseButtonsPanel_end.transform);
		pauseTween.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// TopTextTweenOutNow only clears topTextVisible after 0.2 s, so the negative message is queued
	/// here and Update shows it once the old text has gone.
	/// </summary>
	public void CrashMessage()
	{
		if (!isTutorialLevel)
		{
			TopTextTweenOutNow();
			TopTextTweenIn(RandomNegativeMessage(), 0.3f);
		}
	}

	public void DismissLevelDetails()
	{
		TweenOutStartDetails();
	}

	/// <summary>
	/// The BoxCollider on this object is turned on here and off again in TweenOutStartDetails.
	/// </summary>
	public void StartOfLevelDetailsImmediate()
	{
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		inputManager.DisableButtonsStartOfLevel();
		overlayActive = true;
		middleText.GetComponent<UIPanel>().enabled = true;
		middleText.transform.position = middleTextEndPos.transform.position;
	}

	private IEnumerator StartLevelDetailsTweenIn()
	{
		base.gameObject.GetComponent<BoxCollider>().enabled = true;
		inputManager.DisableButtonsWithAlphaTween();
		yield return new WaitForSeconds(0.01f);
		overlayActive = true;
		middleText.GetComponent<UIPanel>().enabled = true;
		TweenTransform middleTextTween = TweenTransform.Begin(middleText, 0.35f, middleTextStartPos.transform, middleTextEndPos.transform);
		middleTextTween.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// Unlike PauseTweenIn, no middle-text panel is shown in tutorials. A "Paused!" banner arriving
	/// while other text is visible goes into the queue.
	/// </summary>
	public void TutorialPauseTweenIn()
	{
		EnablePauseTutorialButtons();
		inputManager.DisableButtonsWithAlphaTween();
		overlayActive = true;
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = true;
		TopTextTweenIn("Paused!", 0f);
		TweenTransform pauseTween = TweenTransform.Begin(pauseButtonsPanel, 0.3f, pauseButtonsPanel_start.transform, pauseButtonsPanel_end.transform);
		pauseTween.method = UITweener.Method.EaseOut;
	}

	/// <summary>
	/// The queue is cleared before the banner is requested, so older pending messages cannot appear
	/// after "Paused!". The banner is itself queued until the current text finishes its 0.2 s exit.
	/// </summary>
	public void PauseTweenIn()
	{
		inputManager.DisableButtonsWithAlphaTween();
		overlayActive = true;
		middleText.GetComponent<UIPanel>().enabled = true;
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = true;
		ClearMessageQueue();
		TopTextTweenOutNow();
		TopTextTweenIn("Paused!", 0f);
		TweenTransform middleTextTween = TweenTransform.Begin(middleText, 0.35f, middleTextStartPos.transform, middleTextEndPos.transform);
		middleTextTween.method = UITweener.Method.EaseOut;
		TweenTransform pauseTween = TweenTransform.Begin(pauseButtonsPanel, 0.3f, pauseButtonsPanel_start.transform, pauseButtonsPanel_end.transform);
		pauseTween.method = UITweener.Method.EaseOut;
	}

	public void StopTime()
	{
		Time.timeScale = 0f;
	}

	private void SlowDownTime()
	{
		StartCoroutine("SlowDownTimeCoroutine");
	}

	private IEnumerator SlowDownTimeCoroutine()
	{
		float i = 0f;
		while (i < 0.999f)
		{
			if (i > 1f)
			{
				i = 1f;
			}
			Time.timeScale = 1f - i;
			yield return null;
			i += Time.deltaTime * 30f;
		}
		Time.timeScale = 0f;
		StopCoroutine("SlowDownTimeCoroutine");
	}

	private void SpeedUpTime()
	{
		StartCoroutine("SpeedUpTimeCoroutine");
	}

	/// <summary>
	/// The ramp ignores deltaTime, so its length is counted in frames. Values go 0, 0.09, 0.18 …
	/// 0.99 over 12 frames, then time is set to exactly 1.
	/// </summary>
	private IEnumerator SpeedUpTimeCoroutine()
	{
		float i = 0f;
		while (i < 0.999f)
		{
			Time.timeScale = i;
			yield return null;
			i += 0.09f;
		}
		Time.timeScale = 1f;
		StopCoroutine("SpeedUpTimeCoroutine");
	}

	/// <summary>
	/// The top text is snapped back to its hidden start position and marked invisible without a
	/// tween. Time is restored before the 0.5 s scaled wait that disables the middle panel.
	/// </summary>
	private void TweenOutStartDetails()
	{
		base.gameObject.GetComponent<BoxCollider>().enabled = false;
		topText.transform.position = challengeText_In.transform.position;
		topTextVisible = false;
		overlayActive = false;
		TweenTransform.Begin(middleText, 0.3f, middleTextEndPos.transform, middleTextStartPos.transform);
		Time.timeScale = 1f;
		GameManager.Instance.isPaused = false;
		StartCoroutine(inputManager.enableButtonsWithDelay(0.15f));
		StartCoroutine("DisableLevelDetailsWithDelay");
		menuController.ResetDisplayedInfo();
	}

	/// <summary>
	/// The tutorial pause never shows the middle-text panel, so only the button panel is slid away.
	/// The panels are disabled after the 0.2 s slide.
	/// </summary>
	public void TweenOutMenuForTutorial()
	{
		TopTextTweenOutNow();
		TweenTransform.Begin(pauseButtonsPanel, 0.2f, pauseButtonsPanel_end.transform, pauseButtonsPanel_start.transform);
		Time.timeScale = 1f;
		GameManager.Instance.isPaused = false;
		StartCoroutine(inputManager.enableButtonsWithDelay(0.15f));
		StartCoroutine("DisablePauseMenuPanelWithDelay", 0.2f);
	}

	/// <summary>
	/// The button panel leaves in 0.2 s and the middle text in 0.3 s. Time is restored first
	/// because DisablePauseMenuPanelWithDelay waits in scaled seconds.
	/// </summary>
	public void TweenOutMenu()
	{
		TopTextTweenOutNow();
		TweenTransform.Begin(pauseButtonsPanel, 0.2f, pauseButtonsPanel_end.transform, pauseButtonsPanel_start.transform);
		TweenTransform.Begin(middleText, 0.3f, middleTextEndPos.transform, middleTextStartPos.transform);
		Time.timeScale = 1f;
		GameManager.Instance.isPaused = false;
		StartCoroutine(inputManager.enableButtonsWithDelay(0.15f));
		menuController.ResetDisplayedInfo();
		StartCoroutine("DisablePauseMenuPanelWithDelay", 0.2f);
	}

	private IEnumerator DisablePauseMenuPanelWithDelay(float delay)
	{
		yield return new WaitForSeconds(delay);
		overlayActive = false;
		middleText.GetComponent<UIPanel>().enabled = false;
		pauseButtonsPanel.GetComponent<UIPanel>().enabled = false;
	}

	/// <summary>
	/// Runs at the end of the frame so the reset follows everything else that frame. Coroutines
	/// stopped by name here are exactly those that TopTextTweenIn and TopTextTweenOutNow start by
	/// name. An open overlay is slid away before overlayActive is forced false. Tutorials then get
	/// their sprite position and control layout restored with recording off, and other levels get
	/// recording back on.
	/// </summary>
	private IEnumerator ResetAtEndOfFrame()
	{
		yield return new WaitForEndOfFrame();
		saveButtonHasBeenPressed = false;
		shouldSaveVideoOnResume = false;
		recordingCompleteTween.ignoreTimeScale = true;
		GameManager.Instance.messageQueue.Clear();
		bikeState.hasFinishedLevel = false;
		StopCoroutine("TweenTopTextWithDelay");
		StopCoroutine("TopTextTweenOut");
		StopCoroutine("TopTextTweenOutImmediate");
		levelScoreQueued = false;
		trickScoreQueued = false;
		targetTrickQueued = false;
		// Playing forward and then resetting puts the top-text tween at its start state before it
		// is disabled.
		topTextTween.PlayForward();
		topTextTween.ResetToBeginning();
		topTextTween.enabled = false;
		topText.transform.position = challengeText_In.transform.position;
		topTextVisible = false;
		if (overlayActive && !isTutorialLevel)
		{
			TweenOutMenu();
		}
		else if (overlayActive && isTutorialLevel)
		{
			TweenOutMenuForTutorial();
		}
		overlayActive = false;
		if (isTutorialLevel)
		{
			GameManager.Instance.tutorialDisplayInProgress = false;
			EventDelegate.Remove(tutorialTween.onFinished, FinishTransition);
			tutorialPanelIsVisible = false;
			tutorialObject.transform.position = initalTutorialPosition;
			tutorialPanelIsVisible = false;
			TutorialSpecificComponentChanges();
			record_button_bottom.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			record_button_bottom.GetComponent<UIButton>().isEnabled = true;
		}
		GameManager.Instance.inGameButtonsEnabled = true;
		DisableNextLevelHighlight();
		DisableEndOfLevelButtons();
		trickList.text = string.Empty;
		currentSpinTexture = 1;
		SpinModifierToggle();
	}

	public void Reset()
	{
		StartCoroutine("ResetAtEndOfFrame");
	}

	public void ClearMessageQueue()
	{
		GameManager.Instance.messageQueue.Clear();
	}

	/// <summary>
	/// GameObject.Find only finds active objects by exact name. Every object named here must be
	/// present and active when Awake runs, or the GetComponent calls below would fail.
	/// </summary>
	private void GetUIButtons()
	{
		levelScoreObject = GameObject.Find("levelScore");
		joystickOuter = GameObject.Find("Sprite (joystick_outer)");
		joystickInner = GameObject.Find("Sprite (joystick_inner)");
		pump_button = GameObject.Find("Sprite (pump_button)");
		help_button_in_game = GameObject.Find("Sprite (help_button)");
		help_button_in_game_pressed = GameObject.Find("Sprite (help_button_pressed)");
		stop_recording_button = GameObject.Find("Sprite (stop_recording_button)");
		record_button_bottom = GameObject.Find("recordButton");
		pause_button = GameObject.Find("Sprite (pause_button)");
		pause_button_pressed = GameObject.Find("Sprite (pause_button_pressed)");
		restart_button = GameObject.Find("Sprite (restart_button)");
		spin_button = GameObject.Find("Sprite (spin_button)");
		button_One_Up = GameObject.Find("Sprite (trick_modifier_ONE)");
		button_One_Up_Sprite = GameObject.Find("Sprite (trick_modifier_ONE)").GetComponent<UISprite>();
		button_One_Down_Sprite = GameObject.Find("Sprite (trick_modifier_ONE_pressed)").GetComponent<UISprite>();
		spinButtonSprite = GameObject.Find("Sprite (spin_button)").GetComponent<UISprite>();
		spinButtonSpritePressed = GameObject.Find("Sprite (spin_button_pressed)").GetComponent<UISprite>();
		restart_button_large = GameObject.Find("restartButtonLarge");
		resume_button = GameObject.Find("resumeButton");
		level_select_button = GameObject.Find("levelSelectButton");
		next_level_button = GameObject.Find("nextLevelButton");
		skip_tutorial_button = GameObject.Find("skipTutorialButton");
		tutorial_select_button = GameObject.Find("tutorialSelectButton");
		restartTutorialButton = GameObject.Find("restartTutorialButton");
		nextTutorialButton = GameObject.Find("nextTutorialButton");
		helpButton_VC = GameObject.Find("Help Button").GetComponent<VCButtonBase>();
		pauseButton_VC = GameObject.Find("Pause button").GetComponent<VCButtonBase>();
	}

	/// <summary>
	/// Each locked feature, according to the three GameManager flags, has its collider disabled and
	/// its sprite made fully transparent.
	/// </summary>
	private void SetButtonsEnabled()
	{
		if (!GameManager.Instance.tricks1Unlocked)
		{
			joystickOuter.collider.enabled = false;
			joystickInner.collider.enabled = false;
			joystickOuter.GetComponent<UISprite>().alpha = 0f;
			joystickInner.GetComponent<UISprite>().alpha = 0f;
		}
		if (!GameManager.Instance.tricks2Unlocked)
		{
			button_One_Up.collider.enabled = false;
			button_One_Up_Sprite.alpha = 0f;
			button_One_Down_Sprite.alpha = 0f;
		}
		if (!GameManager.Instance.spinUnlocked)
		{
			spin_button.collider.enabled = false;
			spinButtonSprite.alpha = 0f;
		}
	}

	/// <summary>
	/// The tutorial pause menu shows tutorial-select and resume, and hides level-select, both
	/// restart buttons and both next buttons. Skip-tutorial stays usable except on tutorial_5,
	/// where it is greyed (152/255) and unclickable. Recording is disabled.
	/// </summary>
	private void EnablePauseTutorialButtons()
	{
		level_select_button.GetComponent<BoxCollider>().enabled = false;
		level_select_button.GetComponent<UILabel>().enabled = false;
		level_select_button.GetComponent<UIButton>().enabled = false;
		tutorial_select_button.GetComponent<UIButton>().enabled = true;
		tutorial_select_button.GetComponent<BoxCollider>().enabled = true;
		tutorial_select_button.GetComponent<UILabel>().enabled = true;
		tutorial_select_button.GetComponent<TweenScale>().enabled = false;
		tutorial_select_button.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().pressed = new Color(1f, 170f / 255f, 0f);
		resume_button.GetComponent<BoxCollider>().enabled = true;
		resume_button.GetComponent<UILabel>().enabled = true;
		resume_button.GetComponent<UIButton>().enabled = true;
		restart_button_large.GetComponent<UIButton>().enabled = false;
		restart_button_large.GetComponent<BoxCollider>().enabled = false;
		restart_button_large.GetComponent<UILabel>().enabled = false;
		restartTutorialButton.GetComponent<UIButton>().enabled = false;
		restartTutorialButton.GetComponent<BoxCollider>().enabled = false;
		restartTutorialButton.GetComponent<UILabel>().enabled = false;
		next_level_button.GetComponent<BoxCollider>().enabled = false;
		next_level_button.GetComponent<UILabel>().enabled = false;
		next_level_button.GetComponent<UIButton>().enabled = false;
		nextTutorialButton.GetComponent<BoxCollider>().enabled = false;
		nextTutorialButton.GetComponent<UILabel>().enabled = false;
		nextTutorialButton.GetComponent<UIButton>().enabled = false;
		if (Application.loadedLevelName != "tutorial_5")
		{
			skip_tutorial_button.GetComponent<BoxCollider>().enabled = true;
			skip_tutorial_button.GetComponent<UILabel>().enabled = true;
			skip_tutorial_button.GetComponent<UIButton>().enabled = true;
			skip_tutorial_button.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		}
		else
		{
			skip_tutorial_button.GetComponent<UIButton>().enabled = true;
			skip_tutorial_button.GetComponent<UIButton>().isEnabled = false;
			skip_tutorial_button.GetComponent<BoxCollider>().enabled = false;
			skip_tutorial_button.GetComponent<UIButton>().defaultColor = new Color(152f / 255f, 152f / 255f, 152f / 255f);
			skip_tutorial_button.GetComponent<UILabel>().color = new Color(152f / 255f, 152f / 255f, 152f / 255f);
		}
		skip_tutorial_button.GetComponent<UILabel>().enabled = true;
		record_button_bottom.GetComponent<UIButton>().isEnabled = false;
	}

	/// <summary>
	/// The net effect, since later writes win, is this: restart-tutorial is highlighted orange with
	/// its scale tween running, and resume, next and level-select are hidden. Skip-tutorial is
	/// usable except on tutorial_5.
	/// </summary>
	private void EnableTutorialCrashButtons()
	{
		restart_button_large.GetComponent<UIButton>().enabled = true;
		restart_button_large.GetComponent<BoxCollider>().enabled = true;
		restart_button_large.GetComponent<UILabel>().enabled = true;
		resume_button.GetComponent<BoxCollider>().enabled = false;
		resume_button.GetComponent<UILabel>().enabled = false;
		resume_button.GetComponent<UIButton>().enabled = false;
		next_level_button.GetComponent<BoxCollider>().enabled = false;
		next_level_button.GetComponent<UILabel>().enabled = false;
		next_level_button.GetComponent<UIButton>().enabled = false;
		if (Application.loadedLevelName != "tutorial_5")
		{
			skip_tutorial_button.GetComponent<UIButton>().enabled = true;
			skip_tutorial_button.GetComponent<BoxCollider>().enabled = true;
			skip_tutorial_button.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		}
		else
		{
			skip_tutorial_button.GetComponent<UIButton>().isEnabled = false;
			skip_tutorial_button.GetComponent<BoxCollider>().enabled = false;
			skip_tutorial_button.GetComponent<UIButton>().defaultColor = new Color(152f / 255f, 152f / 255f, 152f / 255f);
			skip_tutorial_button.GetComponent<UILabel>().color = new Color(152f / 255f, 152f / 255f, 152f / 255f);
		}
		skip_tutorial_button.GetComponent<UILabel>().enabled = true;
		nextTutorialButton.GetComponent<UIButton>().enabled = false;
		nextTutorialButton.GetComponent<BoxCollider>().enabled = false;
		nextTutorialButton.GetComponent<UILabel>().enabled = false;
		level_select_button.GetComponent<BoxCollider>().enabled = false;
		level_select_button.GetComponent<UILabel>().enabled = false;
		level_select_button.GetComponent<UIButton>().enabled = false;
		tutorial_select_button.GetComponent<UIButton>().enabled = true;
		tutorial_select_button.GetComponent<BoxCollider>().enabled = true;
		tutorial_select_button.GetComponent<UILabel>().enabled = true;
		tutorial_select_button.GetComponent<TweenScale>().enabled = false;
		tutorial_select_button.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
		tutorial_select_button.GetComponent<UIButton>().pressed = new Color(1f, 170f / 255f, 0f);
		restart_button_large.GetComponent<UIButton>().enabled = false;
		restart_button_large.GetComponent<BoxCollider>().enabled = false;
		restart_button_large.GetComponent<UILabel>().enabled = false;
		restartTutorialButton.GetComponent<UIButton>().enabled = true;
		restartTutorialButton.GetComponent<BoxCollider>().enabled = true;
		restartTutorialButton.GetComponent<UILabel>().enabled = true;
		restartTutorialButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f / 255f, 0f);
		restartTutorialButton.GetComponent<UIButton>().hover = new Color(1f, 170f / 255f, 0f);
		restartTutorialButton.GetComponent<UIButton>().pressed = new Color(1f, 64f / 255f, 0f);
		restartTutorialButton.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		restartTutorialButton.GetComponent<TweenScale>().enabled = true;
		record_button_bottom.GetComponent<UIButton>().isEnabled = false;
	}

	/// <summary>
	/// The next-tutorial button is the highlighted choice. On tutorial_5 it is greyed and
	/// unclickable, and tutorial-select takes the orange highlight and scale tween instead.
	/// </summary>
	private void EnableEndOfTutorialButtons()
	{
		level_select_button.GetComponent<BoxCollider>().enabled = false;
		level_select_button.GetComponent<UILabel>().enabled = false;
		level_select_button.GetComponent<UIButton>().enabled = false;
		tutorial_select_button.GetComponent<UIButton>().enabled = true;
		tutorial_select_button.GetComponent<BoxCollider>().enabled = true;
		tutorial_select_button.GetComponent<UILabel>().enabled = true;
		resume_button.GetComponent<BoxCollider>().enabled = false;
		resume_button.GetComponent<UILabel>().enabled = false;
		resume_button.GetComponent<UIButton>().enabled = false;
		restart_button_large.GetComponent<UIButton>().enabled = false;
		restart_button_large.GetComponent<BoxCollider>().enabled = false;
		restart_button_large.GetComponent<UILabel>().enabled = false;
		restartTutorialButton.GetComponent<UIButton>().enabled = true;
		restartTutorialButton.GetComponent<BoxCollider>().enabled = true;
		restartTutorialButton.GetComponent<UILabel>().enabled = true;
		restartTutorialButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
		restartTutorialButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
		restartTutorialButton.GetComponent<UIButton>().pressed = new Color(1f, 170f / 255f, 0f);
		restartTutorialButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		restartTutorialButton.GetComponent<TweenScale>().enabled = false;
		skip_tutorial_button.GetComponent<BoxCollider>().enabled = false;
		skip_tutorial_button.GetComponent<UILabel>().enabled = false;
		skip_tutorial_button.GetComponent<UIButton>().enabled = false;
		next_level_button.GetComponent<BoxCollider>().enabled = false;
		next_level_button.GetComponent<UILabel>().enabled = false;
		next_level_button.GetComponent<UIButton>().enabled = false;
		if (Application.loadedLevelName != "tutorial_5")
		{
			nextTutorialButton.GetComponent<UIButton>().enabled = true;
			nextTutorialButton.GetComponent<BoxCollider>().enabled = true;
			nextTutorialButton.GetComponent<TweenScale>().enabled = true;
			nextTutorialButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f / 255f, 0f);
			nextTutorialButton.GetComponent<UIButton>().hover = new Color(1f, 170f / 255f, 0f);
			nextTutorialButton.GetComponent<UIButton>().pressed = new Color(1f, 64f / 255f, 0f);
			nextTutorialButton.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		}
		else
		{
			nextTutorialButton.GetComponent<UIButton>().enabled = true;
			nextTutorialButton.GetComponent<UIButton>().isEnabled = false;
			nextTutorialButton.GetComponent<BoxCollider>().enabled = false;
			nextTutorialButton.GetComponent<UILabel>().color = new Color(152f / 255f, 152f / 255f, 152f / 255f);
			nextTutorialButton.GetComponent<UIButton>().defaultColor = new Color(152f / 255f, 152f / 255f, 152f / 255f);
			tutorial_select_button.GetComponent<UIButton>().defaultColor = new Color(1f, 170f / 255f, 0f);
			tutorial_select_button.GetComponent<UIButton>().hover = new Color(1f, 170f / 255f, 0f);
			tutorial_select_button.GetComponent<UIButton>().pressed = new Color(1f, 64f / 255f, 0f);
			tutorial_select_button.GetComponent<TweenScale>().enabled = true;
			tutorial_select_button.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		}
		nextTutorialButton.GetComponent<UILabel>().enabled = true;
		record_button_bottom.GetComponent<UIButton>().isEnabled = false;
	}
    
	/// <summary>
	/// The flag records that restart has replaced resume, so DisableEndOfLevelButtons knows to swap
	/// them back.
	/// </summary>
	private void EnableEndOfLevelButtons()
    {
		endOfLevelButtonConfigActive = true;
		restart_button_large.GetComponent<UIButton>().enabled = true;
		restart_button_large.GetComponent<BoxCollider>().enabled = true;
		restart_button_large.GetComponent<UILabel>().enabled = true;
		resume_button.GetComponent<BoxCollider>().enabled = false;
		resume_button.GetComponent<UILabel>().enabled = false;
		resume_button.GetComponent<UIButton>().enabled = false;
	}

	public void DisableEndOfLevelButtons()
	{
		if (endOfLevelButtonConfigActive)
		{
			StartCoroutine("changeButtonOverlayBack");
		}
	}

	/// <summary>
	/// The next-level button is preferred when its collider is on. Otherwise level-select is
	/// highlighted, and if neither is clickable nothing changes. The highlight is an orange default
	/// and hover colour, a darker pressed colour and a running scale tween.
	/// </summary>
	public void HighlightNextLevelButton()
	{
		if (next_level_button.GetComponent<BoxCollider>().enabled)
		{
			next_level_button.GetComponent<UIButton>().enabled = true;
			next_level_button.GetComponent<BoxCollider>().enabled = true;
			next_level_button.GetComponent<TweenScale>().enabled = true;
			next_level_button.GetComponent<UIButton>().defaultColor = new Color(1f, 170f / 255f, 0f);
			next_level_button.GetComponent<UIButton>().hover = new Color(1f, 170f / 255f, 0f);
			next_level_button.GetComponent<UIButton>().pressed = new Color(1f, 64f / 255f, 0f);
			next_level_button.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		}
		else if (level_select_button.GetComponent<BoxCollider>().enabled)
		{
			level_select_button.GetComponent<UIButton>().enabled = true;
			level_select_button.GetComponent<BoxCollider>().enabled = true;
			level_select_button.GetComponent<TweenScale>().enabled = true;
			level_select_button.GetComponent<UIButton>().defaultColor = new Color(1f, 170f / 255f, 0f);
			level_select_button.GetComponent<UIButton>().hover = new Color(1f, 170f / 255f, 0f);
			level_select_button.GetComponent<UIButton>().pressed = new Color(1f, 64f / 255f, 0f);
			level_select_button.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		}
	}

	/// <summary>
	/// Picks the button the same way HighlightNextLevelButton does and restores white colours with
	/// the scale tween off.
	/// </summary>
	private void DisableNextLevelHighlight()
	{
		if (next_level_button.GetComponent<BoxCollider>().enabled)
		{
			next_level_button.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
			next_level_button.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
			next_level_button.GetComponent<UIButton>().pressed = new Color(1f, 170f / 255f, 0f);
			next_level_button.GetComponent<TweenScale>().enabled = false;
		}
		else if (level_select_button.GetComponent<BoxCollider>().enabled)
		{
			level_select_button.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
			level_select_button.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
			level_select_button.GetComponent<UIButton>().pressed = new Color(1f, 170f / 255f, 0f);
			level_select_button.GetComponent<TweenScale>().enabled = false;
		}
	}

	/// <summary>
	/// The 0.3 s scaled wait outlasts the 0.2 s slide-out that TweenOutMenu gives the button panel.
	/// Resume then replaces restart and recording is re-enabled.
	/// </summary>
	private IEnumerator changeButtonOverlayBack()
	{
		yield return new WaitForSeconds(0.3f);
		restart_button_large.GetComponent<BoxCollider>().enabled = false;
		restart_button_large.GetComponent<UILabel>().enabled = false;
		restart_button_large.GetComponent<UIButton>().enabled = false;
		resume_button.GetComponent<BoxCollider>().enabled = true;
		resume_button.GetComponent<UILabel>().enabled = true;
		resume_button.GetComponent<UIButton>().enabled = true;
		endOfLevelButtonConfigActive = false;
		record_button_bottom.GetComponent<UIButton>().isEnabled = true;
	}

	/// <summary>
	/// Pref 3 keeps the authored sizes, 2 scales to 0.8 and 1 scales to 0.5. Any other value,
	/// including 0 for a missing key, changes nothing.
	/// </summary>
	private void ApplyButtonSize()
	{
		if (PlayerPrefs.GetInt("buttonSize") == 3)
		{
			return;
		}
		if (PlayerPrefs.GetInt("buttonSize") == 2)
		{
			ScaleButtons(0.8f);
			return;
		}
		if (PlayerPrefs.GetInt("buttonSize") == 1)
		{
			ScaleButtons(0.5f);
			return;
		}
	}

	/// <summary>
	/// The level-score label is multiplied by 0.75 of its current scale rather than set. The
	/// stop-recording and restart buttons get 0.7 for both scales that ApplyButtonSize uses. The
	/// four gameplay controls are set to the absolute scale passed in, e.g. 0.8 gives (0.8, 0.8,
	/// 0.8).
	/// </summary>
	private void ScaleButtons(float scale)
	{
		Vector3 buttonScale = new Vector3(scale, scale, scale);
		Vector3 smallButtonScale = new Vector3(0.7f, 0.7f, 0.7f);
		levelScoreObject.transform.localScale = new Vector3(levelScoreObject.transform.localScale.x * 0.75f, levelScoreObject.transform.localScale.y * 0.75f, levelScoreObject.transform.localScale.z * 0.75f);
		if (scale == 0.9f)
		{
			stop_recording_button.transform.localScale = buttonScale;
			restart_button.transform.localScale = buttonScale;
		}
		else
		{
			stop_recording_button.transform.localScale = smallButtonScale;
			restart_button.transform.localScale = smallButtonScale;
		}
		joystickOuter.transform.localScale = buttonScale;
		button_One_Up.transform.localScale = buttonScale;
		pump_button.transform.localScale = buttonScale;
		spin_button.transform.localScale = buttonScale;
	}

	/// <summary>
	/// Swaps both the normal and pressed alt-trick sprites and records which pair is shown. Numbers
	/// other than 1 and 2 are ignored.
	/// </summary>
	private void ToggleAltTrickTexture(int textureNumber)
	{
		switch (textureNumber)
		{
		case 1:
			button_One_Up_Sprite.spriteName = "alt_trick_button1";
			button_One_Down_Sprite.spriteName = "alt_trick_button1_pressed";
			currentTrickModifierTexture = 1;
			break;
		case 2:
			button_One_Up_Sprite.spriteName = "alt_trick_button2";
			button_One_Down_Sprite.spriteName = "alt_trick_button2_pressed";
			currentTrickModifierTexture = 2;
			break;
		}
	}

	private void trickModifierToggle()
	{
		if (inputManager.trickModifier && currentTrickModifierTexture == 1)
		{
			ToggleAltTrickTexture(2);
		}
		else if (!inputManager.trickModifier && currentTrickModifierTexture == 2)
		{
			ToggleAltTrickTexture(1);
		}
	}

	/// <summary>
	/// Keeps the spin button's sprites in step with bikeState.oppoSpinEnabled, writing only when
	/// the tracked texture disagrees.
	/// </summary>
	private void SpinModifierToggle()
	{
		if (bikeState.oppoSpinEnabled && currentSpinTexture == 1)
		{
			spinButtonSprite.spriteName = "oppo_spin_button";
			spinButtonSpritePressed.spriteName = "oppo_spin_button_pressed";
			currentSpinTexture = 2;
		}
		else if (!bikeState.oppoSpinEnabled && currentSpinTexture == 2)
		{
			spinButtonSprite.spriteName = "spin_button";
			spinButtonSpritePressed.spriteName = "spin_button_pressed";
			currentSpinTexture = 1;
		}
	}

	/// <summary>
	/// A score of 0 blanks the label. With a multiplier of 2, a score of 250 shows as "250 x2.0".
	/// The one-decimal format follows the current culture's decimal separator.
	/// </summary>
	public void SetTrickScore(int score)
	{
		if (score == 0)
		{
			scoreText.text = string.Empty;
		}
		else if (trickMultiplier == 1f)
		{
			scoreText.text = score.ToString();
		}
		else
		{
			scoreText.text = score + " x" + trickMultiplier.ToString("0.0");
		}
	}

	public void SetLevelScore(int score)
	{
		if (score == 0)
		{
			levelScore.text = "0";
		}
		else
		{
			levelScore.text = score.ToString();
		}
	}

	/// <summary>
	/// When text is already visible, its immediate exit takes 0.2 s, so this banner is queued and
	/// then shown by Update.
	/// </summary>
	public void BoostRacerTweenIn(string text)
	{
		if (topTextVisible)
		{
			TopTextTweenOutNow();
		}
		TopTextTweenIn(text, 0f);
	}

	/// <summary>
	/// If the slot is busy, the message is appended to the shared queue with its delay. Otherwise
	/// two named coroutines run on real time. Example with delay 0.4: the text appears at 0.4 s,
	/// reverses at 1.9 s, and frees the slot at 2.2 s.
	/// </summary>
	public void TopTextTweenIn(string text, float delay)
	{
		if (topTextVisible)
		{
			GameManager.Instance.messageQueue.Add(new KeyValuePair<string, float>(text, delay));
			return;
		}
		topTextVisible = true;
		topText.transform.position = challengeText_In.transform.position;
		// Boxed into an object array because starting a coroutine by name passes a single
		// argument.
		object[] parms = new object[2] { text, delay };
		StartCoroutine("TweenTopTextWithDelay", parms);
		StartCoroutine("TopTextTweenOut", delay);
	}

	/// <summary>
	/// Any pending queue is dropped and visible text is pushed out. The pause message is then
	/// queued behind the exiting text and shown by Update.
	/// </summary>
	public void PauseMenuMessage(string message)
	{
		if (!pauseMessageVisible)
		{
			ClearMessageQueue();
			if (topTextVisible)
			{
				StartCoroutine("TopTextTweenOutImmediate");
			}
			TopTextTweenIn(message, 0f);
			pauseMessageVisible = true;
		}
	}

	/// <summary>
	/// The orange colour flag is read and reset for every message, so it colours only the next
	/// banner. The background sprite shows only while in-game buttons are disabled. Calling
	/// PlayForward, then ResetToBeginning, then PlayForward restarts the slide forward from its
	/// start whatever its last direction was.
	/// </summary>
	private IEnumerator TweenTopTextWithDelay(object[] parms)
	{
		if (GameManager.Instance.topTextShouldBeOrange)
		{
			topText.GetComponent<UILabel>().color = new Color(1f, 170f / 255f, 0f);
		}
		else
		{
			topText.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		}
		GameManager.Instance.topTextShouldBeOrange = false;
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds((float)parms[1]));
		if (GameManager.Instance.inGameButtonsEnabled)
		{
			topTextBackground.enabled = false;
		}
		else
		{
			topTextBackground.enabled = true;
		}
		topText.GetComponent<UILabel>().text = (string)parms[0];
		topTextTween.PlayForward();
		topTextTween.ResetToBeginning();
		topTextTween.PlayForward();
	}

	/// <summary>
	/// The text stays for 1.5 s plus its entry delay, in real time, then slides out for 0.3 s.
	/// After that the colour returns to white and both visibility flags clear.
	/// </summary>
	private IEnumerator TopTextTweenOut(float delay)
	{
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.5f + delay));
		topTextTween.PlayReverse();
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.3f));
		topText.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		topTextVisible = false;
		pauseMessageVisible = false;
	}

	public void TopTextTweenOutNow()
	{
		if (topTextVisible)
		{
			StopCoroutine("TweenTopTextWithDelay");
			StartCoroutine("TopTextTweenOutImmediate");
		}
	}

	/// <summary>
	/// Stopping TopTextTweenOut keeps that scheduled exit from later reversing a newer message. The
	/// slot frees after 0.2 real seconds.
	/// </summary>
	private IEnumerator TopTextTweenOutImmediate()
	{
		StopCoroutine("TopTextTweenIn");
		StopCoroutine("TopTextTweenOut");
		topTextTween.PlayReverse();
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(0.2f));
		topTextVisible = false;
		pauseMessageVisible = false;
	}

	/// <summary>
	/// Types 1 to 3 select the trick-score, level-score and target-trick banners. Any other value
	/// shows nothing.
	/// </summary>
	public void ChallengeTextTweenIn(int type)
	{
		if (type == 1)
		{
			TopTextTweenIn("Trick score smashed!", 0f);
		}
		else if (type == 2)
		{
			TopTextTweenIn("Level score destroyed!", 0f);
		}
		else if (type == 3)
		{
			TopTextTweenIn("Target trick nailed!", 0f);
		}
	}

	/// <summary>
	/// Waits in real seconds so the 1.2 s music fade also completes while paused. A
	/// LevelMusicController must exist in the scene, since FindObjectOfType returns null otherwise.
	/// </summary>
	public IEnumerator ChangeSceneWithFade(string sceneName)
	{
		LevelMusicController levelMusicController = (LevelMusicController)UnityEngine.Object.FindObjectOfType(typeof(LevelMusicController));
		levelMusicController.FadeOutMusic();
		yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(1.2f));
		Application.LoadLevel(sceneName);
	}

	/// <summary>
	/// Builds one line from the finished segments and then the current one. Each segment becomes
	/// spins, then flips, then its trick names joined with " to ", and segments are also joined
	/// with " to ". Example: a finished segment with 1 spin and trick X, and a current segment with
	/// 2 backflips and tricks Y and Z, give "360 X to Double Backflip Y to Z". That is then
	/// lowercased.
	/// </summary>
	public void CreateCurrentTrickText(TrickSegment currentSegment, List<TrickSegment> currentTrick)
	{
		finalText = string.Empty;
		currentTrickText = string.Empty;
		spinText = string.Empty;
		backflipText = string.Empty;
		frontflipText = string.Empty;
		segmentContinutation = string.Empty;
		numSpins = 0;
		numBackflips = 0;
		numFrontflips = 0;
		for (int i = 0; i < currentTrick.Count; i++)
		{
			currentTrickText = string.Empty;
			spinText = string.Empty;
			backflipText = string.Empty;
			frontflipText = string.Empty;
			segmentContinutation = string.Empty;
			numSpins = currentTrick[i].numSpins;
			numBackflips = currentTrick[i].numBackflips;
			numFrontflips = currentTrick[i].numFrontflips;
			if (numSpins > 0)
			{
				spinText = 360 * numSpins + " ";
			}
			if (numBackflips > 0)
			{
				backflipText = BackflipText(numBackflips) + " ";
			}
			if (numFrontflips > 0)
			{
				frontflipText = FrontflipText(numFrontflips) + " ";
			}
			if (i > 0)
			{
				segmentContinutation = " to ";
			}
			for (int j = 0; j < currentTrick[i].tricks.Count; j++)
			{
				if (j < currentTrick[i].tricks.Count - 1)
				{
					currentTrickText = currentTrickText + currentTrick[i].tricks[j].trickName + " to ";
				}
				else
				{
					currentTrickText += currentTrick[i].tricks[j].trickName;
				}
			}
			finalText = finalText + segmentContinutation + spinText + backflipText + frontflipText + currentTrickText;
		}
		currentTrickText = string.Empty;
		spinText = string.Empty;
		backflipText = string.Empty;
		frontflipText = string.Empty;
		// With no finished segments, the current segment is prefixed by a single space rather than
		// " to ".
		segmentContinutation = " ";
		numSpins = currentSegment.numSpins;
		numBackflips = currentSegment.numBackflips;
		numFrontflips = currentSegment.numFrontflips;
		if (numSpins > 0)
		{
			spinText = 360 * numSpins + " ";
		}
		if (numBackflips > 0)
		{
			backflipText = BackflipText(numBackflips) + " ";
		}
		if (numFrontflips > 0)
		{
			frontflipText = FrontflipText(numFrontflips) + " ";
		}
		if (currentTrick.Count > 0)
		{
			segmentContinutation = " to ";
		}
		for (int k = 0; k < currentSegment.tricks.Count; k++)
		{
			if (k < currentSegment.tricks.Count - 1)
			{
				currentTrickText = currentTrickText + currentSegment.tricks[k].trickName + " to ";
			}
			else
			{
				currentTrickText += currentSegment.tricks[k].trickName;
			}
		}
		finalText = finalText + segmentContinutation + spinText + backflipText + frontflipText + currentTrickText;
		trickList.text = finalText;
		// processedText holds the label's wrapped text. When it runs past two lines, only the last
		// two are kept behind a "... " prefix, so the label never grows beyond two lines.
		int lineCount = trickList.processedText.Split('\n').Length;
		if (lineCount > 2)
		{
			string[] lines = trickList.processedText.Split('\n');
			trickList.text = "... " + lines[lines.Length - 2] + " " + lines[lines.Length - 1];
		}
		// A single pass collapses double spaces, such as a spin text's trailing space followed by
		// " to " when a segment has no trick names.
		trickList.text = trickList.text.Replace("  ", " ");
		trickList.text = trickList.text.ToLower();
	}

	/// <summary>
	/// Counts 1 to 4 have their own names, and any count above four reads "Insane Backflip".
	/// Callers only pass positive counts.
	/// </summary>
	private string BackflipText(int numFlips)
	{
		if (numFlips == 0)
		{
			return string.Empty;
		}
		if (numFlips == 1)
		{
			return "Backflip";
		}
		if (numFlips == 2)
		{
			return "Double Backflip";
		}
		if (numFlips == 3)
		{
			return "Triple Backflip";
		}
		if (numFlips == 4)
		{
			return "Quad Backflip";
		}
		return "Insane Backflip";
	}

	/// <summary>
	/// Mirrors BackflipText for front flips.
	/// </summary>
	private string FrontflipText(int numFlips)
	{
		if (numFlips == 0)
		{
			return string.Empty;
		}
		if (numFlips == 1)
		{
			return "Frontflip";
		}
		if (numFlips == 2)
		{
			return "Double Frontflip";
		}
		if (numFlips == 3)
		{
			return "Triple Frontflip";
		}
		if (numFlips == 4)
		{
			return "Quad Frontflip";
		}
		return "Insane Frontflip";
	}

	private string RepeatingTrickText(int numRepeats)
	{
		if (numRepeats == 1)
		{
			return string.Empty;
		}
		if (numRepeats == 2)
		{
			return "Double ";
		}
		if (numRepeats == 3)
		{
			return "Triple ";
		}
		if (numRepeats == 4)
		{
			return "Quad ";
		}
		return "Insane ";
	}

	public void AddTrickText(string text)
	{
		trickList.text = text;
	}

	/// <summary>
	/// Cancels a pending fade-out so a trick continued within the one-second window stays visible.
	/// On low quality there is no fade and the text simply appears when set.
	/// </summary>
	public void TrickTweenIn()
	{
		StopCoroutine("TrickTweenOutWithDelay");
		if (!qualitySettingsAreLow)
		{
			TweenAlpha.Begin(trickListObject, 0.1f, 1f);
		}
	}

	/// <summary>
	/// The one-second wait is in scaled time. Low quality clears the text instead of fading it.
	/// </summary>
	private IEnumerator TrickTweenOutWithDelay()
	{
		yield return new WaitForSeconds(1f);
		if (!qualitySettingsAreLow)
		{
			TweenAlpha.Begin(trickListObject, 0.1f, 0f);
		}
		else
		{
			trickList.text = string.Empty;
		}
	}

	private void MoveTrickTextOut()
	{
		trickListObject.transform.position = trickList_end.transform.position;
	}

	/// <summary>
	/// Started by name so TrickTweenIn can cancel it with StopCoroutine.
	/// </summary>
	public void TrickTweenOut()
	{
		StartCoroutine("TrickTweenOutWithDelay");
	}

	/// <summary>
	/// Only affects how the next SetTrickScore call formats the score.
	/// </summary>
	public void setTrickMultiplier(float multiplier)
	{
		trickMultiplier = multiplier;
	}
}
