/*
 * Plays a hit sound on collision, but only once the player's bike state reports a crash, with
 * louder hits for faster impacts.
 */
using UnityEngine;

public class BikeHitAudioController : MonoBehaviour {

    private AudioController audioController;
    private bikeState bikeState;
    
    void Start () {
        audioController = GameObject.Find("2. Player").GetComponent<AudioController>();
        bikeState = GameObject.Find ("2. Player").GetComponent<bikeState> ();
    }
    
    void OnCollisionEnter(Collision collision) {
        if (bikeState.hasCrashed) {
            // Squared impact speed over 100, capped at 0.25: a speed of 3 gives 0.09, and a speed
            // of 5 or more gives 0.25.
            float crashVolume = collision.relativeVelocity.sqrMagnitude / 100f;
            if (crashVolume > 0.25f) {
                crashVolume = 0.25f;
            }
            audioController.PlayHitNoiseAtVolume(crashVolume);
        }
    }
}
