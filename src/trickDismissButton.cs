using UnityEngine;

public class trickDismissButton : MonoBehaviour {

    private UIController uiController;

	// Use this for initialization
	void Start () {
        uiController = GameObject.Find("UI Root").GetComponent<UIController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Called by NGUI's OnClick message, this tweens the trick how-to panel out.
    /// </summary>
    void OnClick()
    {
        uiController.TrickHowToTweenOut();
    }
}
