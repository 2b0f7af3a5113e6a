/*
 * Drives a two-challenge trick tutorial using nextTutorialImage as its step counter.
 * DisplayTutorialChallenge shows image 1, then sets the first challenge at image 2; when the jump
 * ends, EndOfJump either shows success image 3 or crashes the bike with trick1crashtext. After
 * that checkpoint the same runs with images 4, 5 and 6 for the second trick. ReportTrick, fed by
 * trickController once Start turns on shouldReportTricksForTutorials, marks challengeCompleted
 * when the target trick ID arrives, and Reset rewinds to image 1 or 4.
 */
using UnityEngine;

public class trickTutorialController : MonoBehaviour {

    #region Private Fields
    private bikeController bikeController;
    private bikeState bikeState;
    private UIController uiController;
    private UISprite tutorialTextSprite;
    private tutorialDismissButton tutDismissButton;
    private GameObject mannypadInGame;
    private GameObject railInGame;
    /// <summary>
    /// Set when the first challenge succeeds and cleared by DisplayEndOfTutorial; Reset uses it to
    /// resume at image 4 instead of 1.
    /// </summary>
    private bool checkpointReached;
    /// <summary>
    /// Copied from trick1id or trick2id when a challenge is set, and compared against every
    /// reported trick.
    /// </summary>
    private int targetTrickID;
    #endregion

    #region Public Fields
    public string sprite1name;
    public string sprite2name;
    public string sprite3name;
    public string sprite4name;
    public string sprite5name;
    public string sprite6name;
    public string sprite7name;
    public int trick1id;
    public int trick2id;
    public string trick1crashtext;
    public string trick2crashtext;
    /// <summary>
    /// When true, the rail prefab is used for the first challenge and swapped for the log prefab at
    /// image 5.
    /// </summary>
    public bool shouldSwitchLevelObjects;
    #endregion

    #region Public Properties
    /// <summary>
    /// Starts at 1; DisplayTutorialChallenge and the image-3 success path each add one, while the
    /// image-6 success path leaves it unchanged.
    /// </summary>
    public int nextTutorialImage { get; set; }
    public bool challengeSet { get; set; }
    public bool challengeCompleted { get; set; }
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
	void Start () {
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
        bikeController = GameObject.Find("2. Player").GetComponent<bikeController>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        tutorialTextSprite = GameObject.Find("Tutorial Text").GetComponent<UISprite>();
        tutDismissButton = GameObject.Find("Tutorial Okay Button").GetComponent<tutorialDismissButton>();
        challengeSet = false;
        nextTutorialImage = 1;
        GameObject.Find("2. Player").GetComponent<trickController>().shouldReportTricksForTutorials = true;

        //instantiate the rail to start with if it's null
        if(railInGame == null && shouldSwitchLevelObjects)
        {
            railInGame = (GameObject)Instantiate(Resources.Load("tutorial_rail"));
        }
	}
    #endregion

    #region Private Methods
    /// <summary>
    /// A matching ID only ever sets completion; it is never cleared by unrelated tricks, only by
    /// the three follow-up pairs below.
    /// </summary>
    public void ReportTrick(int trickID)
    {
        //check the trick that was just performed to see if the IDs match
        if (trickID == targetTrickID)
        {
            challengeCompleted = true;
        }
        else
        {
            //special cases for when the player follows the target trick
            //with a related trick straight afterwards
            //the challenge is then no longer counted as completed

            //tail wiggle
            if (targetTrickID == 24 && trickID == 25 && challengeCompleted)
            {
                challengeCompleted = false;
            }

            //can opener
            else if (targetTrickID == 25 && trickID == 26 && challengeCompleted)
            {
                challengeCompleted = false;
            }

            //x up
            else if (targetTrickID == 34 && trickID == 35 && challengeCompleted)
            {
                challengeCompleted = false;
            }
        }
    }

    public void EndOfJump()
    {
        // Success needs both an uncrashed bike and a completed challenge at one of the two
        // challenge steps.
        if(!bikeState.hasCrashed && challengeCompleted && nextTutorialImage == 3)
        {
            //tricks successfully completed - proceed to next message
            DisplayEndOfChallenge(3);
        }

        else if (!bikeState.hasCrashed && challengeCompleted && nextTutorialImage == 6)
        {
            //tricks successfully completed - proceed to next message
            DisplayEndOfChallenge(6);
        }

        else if (nextTutorialImage == 3)
        {
            // Any other outcome at step 3 or 6 is a failure: the bike crashes, in-game buttons are
            // disabled and the first trick's crash text tweens in.
            bikeController.Crash();
			GameManager.Instance.inGameButtonsEnabled = false;
            GameManager.Instance.topTextShouldBeOrange = true;
            uiController.TopTextTweenIn(trick1crashtext, 0.5f);
        }

        else if (nextTutorialImage == 6)
        {
            // Same failure handling for the second challenge, using trick2crashtext.
            bikeController.Crash();
			GameManager.Instance.inGameButtonsEnabled = false;
            GameManager.Instance.topTextShouldBeOrange = true;
			uiController.TopTextTweenIn(trick2crashtext, 0.5f);
        }
    }

    /// <summary>
    /// Clears the challenge state and the shared tutorial flags. After the checkpoint it resumes at
    /// image 4 and leaves the level objects as they are; before it, a spawned log is destroyed and
    /// the rail is respawned if missing.
    /// </summary>
    private void Reset()
    {
        nextTutorialImage = 1;
        challengeSet = false;
        challengeCompleted = false;
        GameManager.Instance.tutorialDisplayInProgress = false;
        uiController.tutorialPanelIsVisible = false;

        //if the checkpoint has been reached set the next image to be 4
        if(checkpointReached)
        {
            nextTutorialImage = 4;
        }
        else if (shouldSwitchLevelObjects)
        {
            //remove the mannypad
            if(mannypadInGame != null)
            {
                Destroy(mannypadInGame.gameObject);
            }

            //add the rail if it's null
            if(railInGame == null)
            {
                // Recreates the rail if it was destroyed when the second challenge started.
                railInGame = (GameObject)Instantiate(Resources.Load("tutorial_rail"));
            }
        }
    }
    #endregion

    #region Public Functions
    /// <summary>
    /// Shows the next panel for the current step and advances the counter. Images 1 and 4 are plain
    /// info panels; images 2 and 5 set the challenge and its target trick, then clear
    /// tutorialDisplayInProgress so play can continue. For a step with no branch the sprite keeps
    /// its previous name, but the counter still advances and the panel still tweens in.
    /// </summary>
    public void DisplayTutorialChallenge()
    {
        //go through the possible situations and do things appropriately
        //also add to the nextTutorialImage at the end
        tutDismissButton.okayButtonShouldDismiss = true;
        GameManager.Instance.tutorialDisplayInProgress = true;

        if (nextTutorialImage == 1)
        {
            tutorialTextSprite.spriteName = sprite1name;
        }
        else if (nextTutorialImage == 2)
        {
            tutorialTextSprite.spriteName = sprite2name;
            challengeSet = true;
            targetTrickID = trick1id;
            GameManager.Instance.tutorialDisplayInProgress = false;
        }
        else if (nextTutorialImage == 4)
        {
            tutorialTextSprite.spriteName = sprite4name;
        }
        else if (nextTutorialImage == 5)
        {
            tutorialTextSprite.spriteName = sprite5name;
            challengeSet = true;
            targetTrickID = trick2id;
            GameManager.Instance.tutorialDisplayInProgress = false;

            //remove the rail and add the log
            if (shouldSwitchLevelObjects)
            {
                // The rail exists here because Start and Reset create it whenever
                // shouldSwitchLevelObjects is true.
                Destroy(railInGame.gameObject);
                if (mannypadInGame == null)
                {
                    mannypadInGame = (GameObject)Instantiate(Resources.Load("tutorial_log"));
                }
            }
        }

        // Example: after image 2 the counter becomes 3, which is the value EndOfJump checks for
        // the first challenge.
        nextTutorialImage++;
        uiController.tutorialPanelIsVisible = true;
        uiController.TutorialTweenIn(true);
    }

    /// <summary>
    /// Shows the success panel for a finished challenge. Image 3 also sets the OK button to move on
    /// to the next section, advances to 4 and records the checkpoint. Image 6 restores normal
    /// dismissal and leaves the counter at 6.
    /// </summary>
    public void DisplayEndOfChallenge(int imageNum)
    {
        if (imageNum == 3)
        {
            tutorialTextSprite.spriteName = sprite3name;
            uiController.TutorialTweenIn(true);
            tutDismissButton.okayButtonShouldDismiss = false;
            challengeSet = false;
            challengeCompleted = false;
            nextTutorialImage++;
            checkpointReached = true;
        }

        if (imageNum == 6)
        {
            tutorialTextSprite.spriteName = sprite6name;
            uiController.TutorialTweenIn(true);
            tutDismissButton.okayButtonShouldDismiss = true;
            challengeSet = false;
        }
    }

    /// <summary>
    /// Clears the checkpoint so a restart begins from image 1.
    /// </summary>
    public void DisplayEndOfTutorial()
    {
        checkpointReached = false;

        if (Application.loadedLevelName == "tutorial_5")
        {
            // In tutorial_5 the regular final sprite appears only when all four earlier tutorials
            // are marked 1 in PlayerPrefs; otherwise tut_5_8 is shown.
            if (PlayerPrefs.GetInt("Tutorial 1") == 1 && PlayerPrefs.GetInt("Tutorial 2") == 1 &&
                PlayerPrefs.GetInt("Tutorial 3") == 1 && PlayerPrefs.GetInt("Tutorial 4") == 1)
            {
                tutorialTextSprite.spriteName = sprite7name;
            }
            else
            {
                tutorialTextSprite.spriteName = "tut_5_8";
            }
        }
        else
        {
            tutorialTextSprite.spriteName = sprite7name;
        }

        // Passes false, unlike the challenge panels.
        uiController.TutorialTweenIn(false);
    }

    #endregion
}
