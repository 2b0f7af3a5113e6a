/*
 * Shows the background of the highest unlocked world, out of four, on the difficulty menu.
 */
using UnityEngine;

public class DifficultySelectBackgroundController : MonoBehaviour {

	public Texture2D w1;
	public Texture2D w2;
	public Texture2D w3;
	public Texture2D w4;
	
	void Start () {
        
        UITexture backgroundTexture = gameObject.GetComponent<UITexture> ();

		// Checked from world 4 down, and only a stored 1 counts; a missing key reads as 0, so with
		// no saved unlocks w1 is shown.
		if (PlayerPrefs.GetInt ("unlockWorld4") == 1) {
			//render world4 background
			backgroundTexture.mainTexture = w4;
		} else  if (PlayerPrefs.GetInt ("unlockWorld3") == 1) {
			//render world3 background
			backgroundTexture.mainTexture = w3;
		} else if (PlayerPrefs.GetInt ("unlockWorld2") == 1) {
			//render world2 background
			backgroundTexture.mainTexture = w2;
		} else {
			//render world1 background
			backgroundTexture.mainTexture = w1;
		}
        
	}

	void Update () {
	
	}
}
