using UnityEngine;

public class loadMainMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Switches to the Main Menu scene as soon as this object starts.
		Application.LoadLevel("Main Menu");
	}
	
	// Update is called once per frame
	void Update () {
	}
}
