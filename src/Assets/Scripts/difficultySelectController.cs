/*
 * Lets difficulty buttons report tier 1, 2 or 3 to the levelSelectController on their parent.
 */
using UnityEngine;

public class difficultySelectController : MonoBehaviour {
	
	private levelSelectController parentController;
	
	// Use this for initialization
	void Start () {
		parentController = transform.parent.GetComponent<levelSelectController>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnClick() {
		// The tier is chosen by the exact object name; any other name makes the click do nothing.
		if (this.gameObject.name == "3a. Easy") {
			parentController.UpdateDisplayedInfo(1);
		} else if (this.gameObject.name == "3b. Medium") {
			parentController.UpdateDisplayedInfo(2);
		} else if (this.gameObject.name == "3c. Hard") {
			parentController.UpdateDisplayedInfo(3);
		}
	}
}
