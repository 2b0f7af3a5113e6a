/*
 * Loads a level on click, named by levelName or, when that is empty, by the hovered object. It
 * loads either directly or through the loading scene, with the name left in GameManager, and also
 * sets the played-before flag.
 */
using UnityEngine;

public class Driver : MonoBehaviour {
	
	public string levelName = string.Empty;
	
	public bool shouldUseLoadingScreen = true;
	
	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick() {
		if(PlayerPrefs.GetInt("hasPlayedBefore") != 1)
		{
			PlayerPrefs.SetInt("hasPlayedBefore", 1);
		}
		
		string levelToLoad;
		
		if (levelName == string.Empty)
		{
			levelToLoad = UICamera.hoveredObject.name;
		}
		else
		{
			levelToLoad = levelName;
		}
		
		if (shouldUseLoadingScreen)
		{
			GameManager.Instance.levelToLoad = levelToLoad;
			Application.LoadLevel("Loading Scene");
		}
		else
		{
			Application.LoadLevel(levelToLoad);
		}
	}
}
