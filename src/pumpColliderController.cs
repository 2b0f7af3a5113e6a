/*
 * Tutorial trigger that queues either the pump prompt or the pump reminder when the handlebar
 * collider reaches it, and shows the queued message in LateUpdate only once the game is unpaused,
 * the bike is uncrashed, no overlay is up and pump is not held. isAReminder picks which of the two
 * roles an instance plays. Leaving the trigger clears tutorialOneController.shouldBePumping, the
 * flag its Update uses to crash the bike when pump is let go too soon.
 */
using UnityEngine;

public class pumpColliderController : MonoBehaviour {

    #region Public Fields
    public bool isAReminder;
    #endregion

    #region Private Fields
    private tutorialOneController tutorialOneController;
    private UIController uiController;
    private bikeState bikeState;
    private inputManager inputManager;
    /// <summary>
    /// Set by the trigger callbacks and consumed in LateUpdate, so a message waits for the display
    /// conditions instead of being dropped.
    /// </summary>
    private bool shouldDisplayMessageTwo;
    private bool shouldDisplayMessageOne;
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
	void Start () {
        tutorialOneController = GameObject.Find("Level").GetComponent<tutorialOneController>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
        inputManager = GameObject.Find("2. Player").GetComponent<inputManager>();
	}

    void LateUpdate()
    {
        if (shouldDisplayMessageTwo && !GameManager.Instance.isPaused && !bikeState.hasCrashed && 
            !uiController.overlayActive && !inputManager.pumpCtrl)
        {
            tutorialOneController.DisplayTutorialMessage(TutorialMessage.pumpReminder);
            shouldDisplayMessageTwo = false;
        }

        if (shouldDisplayMessageOne && !GameManager.Instance.isPaused && !bikeState.hasCrashed &&
            !uiController.overlayActive && !inputManager.pumpCtrl)
        {
            // Set before the message is shown so tutorialOneController starts enforcing the held
            // pump, and so OnTriggerStay stops re-queueing this prompt.
            tutorialOneController.shouldBePumping = true;
            tutorialOneController.DisplayTutorialMessage(TutorialMessage.pump);
            shouldDisplayMessageOne = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("handlebar_collider") && !bikeState.hasCrashed && !inputManager.pumpCtrl && isAReminder)
        {
            shouldDisplayMessageTwo = true;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // OnTriggerStay runs every physics step while inside, so this keeps re-arming until
        // shouldBePumping becomes true.
        if (other.name.Equals("handlebar_collider") && !tutorialOneController.shouldBePumping && !isAReminder)
        {
            shouldDisplayMessageOne = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        // Only clears the flag if the bike hasn't crashed on the way out.
        if (other.name.Equals("handlebar_collider") && !bikeState.hasCrashed && tutorialOneController.shouldBePumping)
        {
            tutorialOneController.shouldBePumping = false;
        }
    }
    #endregion

}
