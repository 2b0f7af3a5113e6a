/*
 * Release-pump tutorial trigger with two modes chosen by onlyDisplayIfPumpIsHeld. In the reminder
 * mode it queues the release reminder only if pump is held on entry, and LateUpdate shows it once
 * the game is unpaused, the bike is uncrashed and no overlay is active. Otherwise it shows the
 * release-pump message immediately on entry.
 */
using UnityEngine;

public class releaseColliderController2 : MonoBehaviour {

    #region Public Fields
    public bool onlyDisplayIfPumpIsHeld;
    #endregion

    #region Private Fields
    private tutorialOneController tutorialOneController;
    private UIController uiController;
    private bikeState bikeState;
    private inputManager inputManager;
    private bool shouldDisplay;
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
        if (shouldDisplay && !GameManager.Instance.isPaused && !bikeState.hasCrashed &&
            !uiController.overlayActive)
        {
            tutorialOneController.DisplayTutorialMessage(TutorialMessage.releaseReminder);
            shouldDisplay = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.name.Equals("handlebar_collider") && !bikeState.hasCrashed)
        {
           // Pump state is sampled only at the moment of entry; pressing or releasing later while
           // inside changes nothing.
           if(onlyDisplayIfPumpIsHeld && inputManager.pumpCtrl)
            {
                shouldDisplay = true;
            }

            else if (!onlyDisplayIfPumpIsHeld)
            {
                // This immediate path skips the pause and overlay checks that LateUpdate applies
                // to the reminder.
                tutorialOneController.DisplayTutorialMessage(TutorialMessage.releasePump);
            }
        }
    }
    #endregion
}
