/*
 * Ends the level when the player bike sits in this trigger with a valid finish state.
 */
using UnityEngine;

public class endOfLevelCollider : MonoBehaviour {
	
	private EndOfLevelController levelController;
	private bikeState bikeState;
	
	// Use this for initialization
	void Start () {
		levelController = GameObject.Find("2. Player").GetComponent<EndOfLevelController>();
		this.bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
	}
	
	void OnTriggerStay(Collider other) {
	
		// This is true unless both wheels are airborne, i.e. at least one wheel touches down.
		if (!this.bikeState.fwInAir || !this.bikeState.bwInAir) {
			// OnTriggerStay runs every physics step, so the hasFinishedLevel check is what gates
			// repeated calls.
			if (!this.bikeState.hasFinishedLevel && this.bikeState.isActive && this.bikeState.hasPedalled && !this.bikeState.hasCrashed) {
				levelController.EndOfLevel();
			}
		}
		
	}
	
}
