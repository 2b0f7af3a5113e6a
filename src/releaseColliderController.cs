/*
 * Steps through tutorialOneController's three-part release message sequence: while the handlebar
 * is inside the trigger it raises shouldDisplay, and LateUpdate then shows the next release
 * message once the bike is uncrashed and no overlay is active.
 */
using UnityEngine;

public class releaseColliderController : MonoBehaviour {

    #region Private Fields
    private tutorialOneController tutorialOneController;
    private bikeState bikeState;
    private UIController uiController;
    private bool shouldDisplay;
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
	void Start () {
        tutorialOneController = GameObject.Find("Level").GetComponent<tutorialOneController>();
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
	}
	
    void LateUpdate()
    {
        // Checked first so a pending display is dropped once the whole sequence has been shown.
        if (shouldDisplay && tutorialOneController.allReleaseMessagesShown)
        {
            shouldDisplay = false;
        }

        if (shouldDisplay && !bikeState.hasCrashed && !uiController.overlayActive)
        {
            tutorialOneController.DisplayReleaseMessages();
            shouldDisplay = false;
        }
    }

    void OnTriggerStay(Collider other)
    {
        // The shouldDisplay and tutorialPanelIsVisible checks stop re-arming while a message is
        // pending or still on screen, so each visible panel advances the sequence by exactly one.
        if (other.name.Equals("handlebar_collider") && !shouldDisplay && !bikeState.hasCrashed && 
            !uiController.tutorialPanelIsVisible && !tutorialOneController.allReleaseMessagesShown)
        {
            shouldDisplay = true;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.name.Equals("handlebar_collider"))
        {
            shouldDisplay = false;
            // Also clears GameManager's tutorialDisplayInProgress, which DisplayReleaseMessages
            // sets for the first two messages.
            GameManager.Instance.tutorialDisplayInProgress = false;
        }
    }
    #endregion
}
