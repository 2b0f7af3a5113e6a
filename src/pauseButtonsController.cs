/*
 * Forwards clicks from the pause-menu and tutorial buttons to the player's inputManager, choosing
 * the handler by the name of the game object this script sits on, so one script serves every
 * button. On Start it also looks up GameManager's current level list and switches off the
 * next-level button when the current levelIdentifier is the list's last entry.
 */
using UnityEngine;

public class pauseButtonsController : MonoBehaviour {

	private inputManager inputManager;
	
	// Use this for initialization
	void Start () {
		inputManager = GameObject.Find("2. Player").GetComponent<inputManager>();
		//Disable the next level button if we are on the final level in the current level list and it's not replay level
		System.Collections.Generic.List<string> currentLevelList = GameManager.Instance.ReturnCurrentLevelList();
        // Only the object named nextLevelButton is checked, and only against the final entry of
        // the list; the button stays enabled on every other level.
        if (gameObject.name == "nextLevelButton" && currentLevelList[currentLevelList.Count-1] == GameManager.Instance.levelIdentifier)
		{
			gameObject.GetComponent<UIButton>().isEnabled = false;
		}
		
	}
	
	/// <summary>
	/// Names that match none of the branches do nothing on click; tutorialSelectButton deliberately
	/// reuses the main-menu handler rather than having its own.
	/// </summary>
	void OnClick () {
		
		if (gameObject.name == "resumeButton")
		{
			inputManager.ResumeButtonPressed();
		}
		else if (gameObject.name == "levelSelectButton")
		{
			inputManager.LevelSelectButtonPressed();
		}
		else if (gameObject.name == "recordButton")
		{
			inputManager.RecordButtonPressed();
		}
		else if (gameObject.name == "nextLevelButton")
		{
			inputManager.NextLevelButtonPressed();
		}
        else if (gameObject.name == "replayButton")
        {
            inputManager.ReplayButtonPressed();
        }
        else if (gameObject.name == "restartButtonLarge")
        {
			inputManager.RestartButtonPressed();
        }
        else if (gameObject.name == "mainMenuButton")
        {
            inputManager.MainMenuButtonPressed();
        }
		else if (gameObject.name == "restartTutorialButton")
		{
			inputManager.RestartTutorialButtonPressed();
		}
		else if (gameObject.name == "skipTutorialButton")
		{
			inputManager.SkipTutorialButtonPressed();
		}
		else if (gameObject.name == "tutorialSelectButton")
		{
			inputManager.MainMenuButtonPressed();
		}
		else if (gameObject.name == "nextTutorialButton")
		{
			inputManager.NextTutorialButtonPressed();
		}
	}
}
