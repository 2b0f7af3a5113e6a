/*
 * Runs the first tutorial's message sequence and its hold-pump rule. Trigger scripts call
 * DisplayTutorialMessage, DisplayInAirMessage and DisplayReleaseMessages; ChangeTutorialText maps
 * each TutorialMessage to a sprite name, and UIController tweens the panel in. Two counters walk
 * the in-air and release sequences, and the public flags they set are read back by the triggers to
 * stop re-showing. While shouldBePumping is true, Update crashes the bike as soon as pump is not
 * held.
 */
using UnityEngine;

public class tutorialOneController : MonoBehaviour {

    #region Private Fields
    private UIController uiController;
    private inputManager inputManager;
    private bikeController bikeController;
    private bikeState bikeState;
    private UISprite tutorialTextSprite;
    /// <summary>
    /// 0 before the tilt message and 1 after it; it never goes higher, and bothInAirMessagesShown
    /// marks that the second message was shown.
    /// </summary>
    private int inAirMessagesShown;
    /// <summary>
    /// Goes 0, 1, 2; the third call sets allReleaseMessagesShown instead of advancing, so any later
    /// call repeats the pump-to-dive message.
    /// </summary>
    private int releaseMessagesShown;
    #endregion

    #region Public Properties
    public bool bothInAirMessagesShown { get; set; }
    public bool allReleaseMessagesShown { get; set; }
    public bool shouldBePumping { get; set; }
    public bool tutorialHasFinished { get; set; }
    #endregion

    #region MonoBehaviour Functions
    // Use this for initialization
	void Start () {
        inputManager = GameObject.Find("2. Player").GetComponent<inputManager>();
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
        bikeController = GameObject.Find("2. Player").GetComponent<bikeController>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        tutorialTextSprite = GameObject.Find("Tutorial Text").GetComponent<UISprite>();
        tutorialHasFinished = false;
	}
    #endregion

    #region Private Methods
    /// <summary>
    /// Clears the counters and flags, but leaves allReleaseMessagesShown true, so
    /// releaseColliderController stays idle until the next pump message reopens the sequence.
    /// </summary>
    private void Reset()
    {
        shouldBePumping = false;
        bothInAirMessagesShown = false;
        inAirMessagesShown = 0;
        releaseMessagesShown = 0;
        tutorialHasFinished = false;
        GameManager.Instance.tutorialDisplayInProgress = false;
        allReleaseMessagesShown = true;
    }

    #endregion

    #region Public Methods
    public void DisplayTutorialMessage(TutorialMessage messageType)
    {
        ChangeTutorialText(messageType);

        if (messageType == TutorialMessage.pump )
        {
            // Showing the pump prompt reopens the release sequence for releaseColliderController.
            allReleaseMessagesShown = false;
        }

        // completeTutorialOne is the only message tweened in with false.
        if (messageType == TutorialMessage.completeTutorialOne)
        {
            uiController.TutorialTweenIn(false);
        }  

        else
        {
            uiController.TutorialTweenIn(true);
        }
    }

    /// <summary>
    /// Unlike the release sequence, this counter stops at 1, so every call after the first repeats
    /// pumpToDive and sets bothInAirMessagesShown again.
    /// </summary>
    public void DisplayInAirMessage()
    {
        if (inAirMessagesShown == 0)
        {
            ChangeTutorialText(TutorialMessage.tiltInAir);
            uiController.TutorialTweenIn(true);
            uiController.tutorialPanelIsVisible = true;
            inAirMessagesShown = 1;
            // tutorialDisplayInProgress stays true between the first and second message and is
            // cleared with the second.
            GameManager.Instance.tutorialDisplayInProgress = true;
        }

        else if (inAirMessagesShown == 1)
        {
            ChangeTutorialText(TutorialMessage.pumpToDive);
            uiController.TutorialTweenIn(true);
            uiController.tutorialPanelIsVisible = true;
            bothInAirMessagesShown = true;
            GameManager.Instance.tutorialDisplayInProgress = false;
        }
    }

    /// <summary>
    /// Each call shows one message and moves one step; releaseColliderController raises a new call
    /// only after the panel is hidden and the handlebar is still in its trigger.
    /// </summary>
    public void DisplayReleaseMessages()
    {
        if (releaseMessagesShown == 0)
        {
            ChangeTutorialText(TutorialMessage.releasePump);
            uiController.TutorialTweenIn(true);
            uiController.tutorialPanelIsVisible = true;
            releaseMessagesShown = 1;
            GameManager.Instance.tutorialDisplayInProgress = true;
        }

        else if (releaseMessagesShown == 1)
        {
            ChangeTutorialText(TutorialMessage.tiltInAir);
            uiController.TutorialTweenIn(true);
            uiController.tutorialPanelIsVisible = true;
            releaseMessagesShown = 2;
            GameManager.Instance.tutorialDisplayInProgress = true;
        }

        else if (releaseMessagesShown == 2)
        {
            ChangeTutorialText(TutorialMessage.pumpToDive);
            uiController.TutorialTweenIn(true);
            uiController.tutorialPanelIsVisible = true;
            allReleaseMessagesShown = true;
            GameManager.Instance.tutorialDisplayInProgress = false;
        }
    }
    #endregion

    #region Private Methods
    /// <summary>
    /// Each of the eight TutorialMessage values has its own sprite branch.
    /// </summary>
    private void ChangeTutorialText(TutorialMessage tutorialType)
    {
        if (tutorialType == TutorialMessage.pump)
        {
            tutorialTextSprite.spriteName = "tut_1_1";
        }

        else if (tutorialType == TutorialMessage.releasePump)
        {
            tutorialTextSprite.spriteName = "tut_1_2";
        }

        else if (tutorialType == TutorialMessage.tiltInAir)
        {
            tutorialTextSprite.spriteName = "tut_1_3";
        }

        else if (tutorialType == TutorialMessage.pumpToDive)
        {
            tutorialTextSprite.spriteName = "tut_1_4";
        }

        else if (tutorialType == TutorialMessage.completeTutorialOne)
        {
            tutorialTextSprite.spriteName = "tut_1_5";
        }

        else if (tutorialType == TutorialMessage.pumpReminder)
        {
            tutorialTextSprite.spriteName = "tut_1_6";
        }

        else if (tutorialType == TutorialMessage.releaseReminder)
        {
            tutorialTextSprite.spriteName = "tut_1_7";
        }

        else if (tutorialType == TutorialMessage.diveReminder)
        {
            tutorialTextSprite.spriteName = "tut_1_8";
        }
    }
    #endregion

    void Update()
    {
        // Example: pumpColliderController sets shouldBePumping when the pump prompt appears and
        // clears it on exit. Letting go of pump while not pedalling inside that span crashes the
        // bike with the "Too soon" text.
        if (!bikeState.isPedalling && bikeState.isActive && !bikeState.hasCrashed &&
            shouldBePumping && !inputManager.pumpCtrl && !uiController.overlayActive)
        {
            bikeController.Crash();
			// In-game buttons are disabled and the top text is turned orange before the crash
			// message tweens in.
			GameManager.Instance.inGameButtonsEnabled = false;
            GameManager.Instance.topTextShouldBeOrange = true;
            uiController.TopTextTweenIn("Too soon! keep holding 'pump'.", 0.5f);
        }
    }
}
