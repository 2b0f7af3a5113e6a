/*
 * Sends the tutorial OK button's click to one of two inputManager handlers, chosen by
 * okayButtonShouldDismiss. The flag starts true, and trickTutorialController switches it as panels
 * change.
 */
using UnityEngine;

public class tutorialDismissButton : MonoBehaviour {

    #region Private Fields
    private inputManager inputManager;
    #endregion

    #region Public Properties
    public bool okayButtonShouldDismiss { get; set; }
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
	void Start () {
        inputManager = GameObject.Find("2. Player").GetComponent<inputManager>();
        okayButtonShouldDismiss = true;
	}

    // Update is called once per frame
    void Update () {

    }
    #endregion

    #region Private Methods
    void OnClick()
    {
        // trickTutorialController sets this false only for the first challenge's success panel, so
        // that OK moves on to the next section instead of dismissing.
        if (okayButtonShouldDismiss)
            inputManager.TutorialDismissButtonPressed();
        else
            inputManager.TutorialResetToNextSectionButtonPressed();
    }
    #endregion
}
