/*
 * Checks the assigned menu button every frame. On the frame a press ends, it closes the options
 * screen through the main menu controller and plays the button sound.
 */
using UnityEngine;

public class optionsBackButton : MonoBehaviour 
{
	public VCButtonBase menuButton;
	MainMenuController mainMenuController;
	UIPlaySound sound;
	
	// Use this for initialization
	void Start () 
	{
		mainMenuController = GameObject.Find("UI Root (2D)").GetComponent<MainMenuController>();
		sound = GameObject.Find("Tutorial menuButtonPressed").GetComponent<UIPlaySound>();
	}
	
	// Update is called once per frame
	void Update () 
	{
		if(menuButton.PressEndedThisFrame)
		{
			mainMenuController.DisableOptions();
			sound.Play();
		}
	}
}
