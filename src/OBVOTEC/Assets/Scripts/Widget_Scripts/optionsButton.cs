/*
 * Forwards a click on this object to EnableOptions on the "UI Root (2D)" MainMenuController.
 */
using UnityEngine;

public class optionsButton : MonoBehaviour {

	private MainMenuController mainMenuController;

	// Use this for initialization
	void Start () {
		// Looked up once at Start, so OnClick relies on Start having run first.
		mainMenuController = GameObject.Find ("UI Root (2D)").GetComponent<MainMenuController> ();
	}

	void OnClick(){
		mainMenuController.EnableOptions ();
	}
}
