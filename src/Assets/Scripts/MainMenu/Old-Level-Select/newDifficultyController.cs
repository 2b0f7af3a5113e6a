/*
 * Sends a click on one of three difficulty buttons, recognised by the object's name, to the parent
 * levelDetailsController as difficulty 1, 2 or 3. Any other name does nothing.
 */
using UnityEngine;

public class newDifficultyController : MonoBehaviour {

	levelDetailsController parentController;
	
	void Start () 
	{
		parentController = transform.parent.GetComponent<levelDetailsController>();
	}
	
	void Update () 
	{
	}
	
	void OnClick()
	{
		if(gameObject.name == "3a. Easy")
		{
			parentController.UpdateDisplayedInfo(1);
		}else if(gameObject.name == "3b. Medium")
		{
			parentController.UpdateDisplayedInfo(2);
		}else if(gameObject.name == "3c. Hard")
		{
			parentController.UpdateDisplayedInfo(3);
		}
	}
}
