/*
 * Loads the scene named in GameManager.levelToLoad, or "Main Menu" when it is empty, but first
 * waits frame by frame while GameManager reports the menu music is still fading.
 */
using UnityEngine;
using System.Collections;

public class levelLoader : MonoBehaviour {

	void Start()
	{	
		if( !GameManager.Instance.menuMusicIsFading )
		{
			LoadLevel();
		}
		else
		{
			StartCoroutine("WaitForMenuMusicToStop");
		}
	}
	
	void LoadLevel()
	{
		Resources.UnloadUnusedAssets();
		
		
		if( GameManager.Instance.levelToLoad != string.Empty )
		{
			Application.LoadLevel(GameManager.Instance.levelToLoad);
		}
		else
		{
			Application.LoadLevel("Main Menu");
		}
		
		// Cleared so that a later load falls back to "Main Menu" unless a caller sets a target
		// again.
		GameManager.Instance.levelToLoad = string.Empty;
	}
	
	IEnumerator WaitForMenuMusicToStop()
	{
		while( GameManager.Instance.menuMusicIsFading )
		{
			yield return null;
		}
		
		LoadLevel();
	}
	
}
