/*
 * On click, opens tutorial select through the MainMenuController found on "UI Root (2D)" at Start.
 */
using UnityEngine;

public class tutorialButton : MonoBehaviour {

    #region Private Fields
    private MainMenuController mainMenuController;
    #endregion

    // Use this for initialization
    void Start()
    {
        mainMenuController = GameObject.Find("UI Root (2D)").GetComponent<MainMenuController>();
    }

    void OnClick()
    {
        mainMenuController.EnableTutorialSelect();
    }
}
