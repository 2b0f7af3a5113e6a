/*
 * Calls trickTutorialController.EndOfJump once for each entry of the handlebar collider into this
 * trigger. The call is deferred to LateUpdate until the game is unpaused, the bike is uncrashed
 * and no overlay is active.
 */
using UnityEngine;

public class trickTutorialEndCollider : MonoBehaviour {

    #region Private Fields
    private UIController uiController;
    private trickTutorialController trickTutorialController;
    private bikeState bikeState;
    private bool shouldDisplay;
    #endregion

    #region MonoBehaviour Functions
    // Use this for initialization
	void Start () {
        trickTutorialController = GameObject.Find("Level").GetComponent<trickTutorialController>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
	}

    void LateUpdate()
    {
        if (shouldDisplay && !GameManager.Instance.isPaused && !bikeState.hasCrashed &&
            !uiController.overlayActive)
        {
            trickTutorialController.EndOfJump();
            // Cleared after the call so one entry gives one check. If the conditions never hold,
            // the flag stays set and the check runs on the first frame they do.
            shouldDisplay = false;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (!bikeState.hasCrashed && other.name == "handlebar_collider")
        {
            shouldDisplay = true;
        }
    }
    #endregion
}
