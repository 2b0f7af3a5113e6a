/*
 * While any collider stays in this trigger, asks trickTutorialController for the next tutorial
 * panel whenever no challenge is set and no panel is visible. Each dismissed panel is therefore
 * followed by the next one on the next physics step.
 */
using UnityEngine;

public class trickTutorialStartCollider : MonoBehaviour {

    #region Private Fields
    private trickTutorialController trickTutorialController;
    private UIController uiController;
    #endregion

    #region MonoBehaviour Functions
    // Use this for initialization
	void Start () {
        trickTutorialController = GameObject.Find("Level").GetComponent<trickTutorialController>();
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
	}
	
    void OnTriggerStay(Collider other)
    {
        if (!trickTutorialController.challengeSet && !uiController.tutorialPanelIsVisible)
        {
            trickTutorialController.DisplayTutorialChallenge();
        }
    }
    #endregion
}
