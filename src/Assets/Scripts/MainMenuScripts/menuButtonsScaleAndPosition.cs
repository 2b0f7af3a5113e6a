/*
 * Scales the whole object from the "buttonSize" preference in Start: 2 gives 0.75, 1 gives 0.5,
 * and the editor always uses 0.8.
 */
using UnityEngine;

public class menuButtonsScaleAndPosition : MonoBehaviour {
	
	// Use this for initialization
	void Start ()
	{
		ApplyButtonSize();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	void ScaleButtons(float scale)
	{
		if(scale == 0.9f)
		{
			gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		else
		{
			gameObject.transform.localScale = new Vector3(scale, scale, scale);
		}
	}
	
	void ApplyButtonSize()
	{   
		if(Application.isEditor)
		{
			ScaleButtons(0.8f);			
			return;
		}
		
		// A stored 3, and any value other than 1 or 2 (including a missing key, read as 0), keeps
		// the scale the object already has.
		if(PlayerPrefs.GetInt("buttonSize") == 3)
		{
			return;
		}
		if(PlayerPrefs.GetInt("buttonSize") == 2)
		{
			ScaleButtons(0.75f);
			return;
		}
		if(PlayerPrefs.GetInt("buttonSize") == 1)
		{
			ScaleButtons(0.5f);			
			return;
		}
	}
}
