/*
 * Polls the assigned virtual-control button every frame. On the frame a press ends, it closes
 * tutorial select through MainMenuController and plays the button sound; both are found by object
 * name in Start.
 */
using UnityEngine;

public class tutorialBackButton : MonoBehaviour {

    #region Public Fields
    public VCButtonBase menuButton;
    #endregion

    #region Private Fields
    private MainMenuController mainMenuController;
    private UIPlaySound sound;
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
    void Start()
    {
        mainMenuController = GameObject.Find("UI Root (2D)").GetComponent<MainMenuController>();
        sound = GameObject.Find("Tutorial menuButtonPressed").GetComponent<UIPlaySound>();
    }

    // Update is called once per frame
    void Update()
    {
        // Only the release frame counts, so holding the button does not repeat the action.
        if (menuButton.PressEndedThisFrame)
        {
            mainMenuController.DisableTutorialSelect();
            sound.Play();
        }
    }
    #endregion
}
