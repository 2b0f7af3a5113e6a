/*
 * Turns trigger contacts into a "PlayerCrashed" message sent up the hierarchy, provided the bike
 * is active, not pedalling and not already crashed.
 */
using UnityEngine;

public class crash_collision : MonoBehaviour {

	private bikeState bikeState;
	private bool glitchModeEnabled;
	
	// Use this for initialization
	void Start () {
		this.bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
		// A missing key reads as 0, so glitch mode defaults to off.
		if(PlayerPrefs.GetInt("glitchModeEnabled") == 1) {
			glitchModeEnabled = true;
		}
	}
	
	void OnTriggerEnter(Collider col)
	{
		if (!this.bikeState.hasCrashed && this.bikeState.isActive && (col.gameObject.layer == 13 || col.gameObject.layer == 18) && !this.bikeState.isPedalling) {
			SendMessageUpwards ("PlayerCrashed", SendMessageOptions.DontRequireReceiver);
		}
		// Layers 13 and 18 always crash the bike, while layer 9 crashes it only when glitch mode
		// is off.
		if (!this.bikeState.hasCrashed && this.bikeState.isActive && col.gameObject.layer == 9 && !glitchModeEnabled && !this.bikeState.isPedalling) {
			SendMessageUpwards ("PlayerCrashed", SendMessageOptions.DontRequireReceiver);
		}
	}
}
