using UnityEngine;
using System.Collections;

// The rider's animations outside tricks, on "2. Player": idle while waiting at the start, the hop-on that starts
// the run (bikeController applies the start force 0.36 s into it), and back to idle on a restart.
public class AnimationController : MonoBehaviour {

	private bikeState bikeState;
	private Animation bikeAnimation;

	void Start () {
		bikeState = transform.GetComponent<bikeState>();
		bikeAnimation = GameObject.Find("riderAndBike").animation;
	}

	public void StartIdleHopOn() {
		StartCoroutine("HopOn");
	}

	// The rider pedals for as long as the hop-on clip plays.
	private IEnumerator HopOn() {
		bikeState.isPedalling = true;
		bikeAnimation.Play("hopOn");
		yield return new WaitForSeconds(bikeAnimation["hopOn"].length);
		bikeState.isPedalling = false;
		bikeState.hasPedalled = true;
	}

	// Nothing in the game starts an idle trick: this is any clip but "Idle" playing before the start.
	public bool IdleTrickPlaying() {
		return !bikeState.isActive && bikeAnimation.isPlaying && !bikeAnimation.IsPlaying("Idle");
	}

	public void Reset() {
		StopCoroutine("HopOn");
		bikeAnimation.Play("Idle");
	}
}
