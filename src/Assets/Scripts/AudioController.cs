/*
 * Plays the bike's sounds from the flags of the bikeState on the same object, checked every frame.
 * Looping sounds start when a contact flag shows the bike touching something, follow its speed,
 * and fade or go silent in the air or after a crash. They pause while the game is paused. The
 * crash and finish sounds fire once and stay latched until Reset.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioSource crashSound;
	public AudioSource wheelNoise;
	public AudioSource grindSound;
	public AudioSource freewheelNoise;
	public AudioSource skidNoise;
	public AudioSource bikeHitNoise;
	
	bikeState bikeState;
	
	float crashVolume;
	float grindVolume;
	float skidVolume;
	float bikeHitVolume;
	/// <summary>
	/// Latches so each one-shot plays once; only Reset clears them, so a retried run without Reset
	/// stays silent on crash and finish.
	/// </summary>
	bool skidSoundPlayed, crashSoundPlayed;
	
	void Start () {
		bikeState = transform.GetComponent<bikeState>();
		SetupVolumes();
	}
	
	/// <summary>
	/// Wheel and freewheel volumes are not set here because they are recomputed from speed every
	/// frame; grindVolume is kept so GrindNoise can restore it after zeroing.
	/// </summary>
	void SetupVolumes(){
		crashVolume = .5f;
		grindVolume = .0425f;
		skidVolume = .04f;
		bikeHitVolume = .2f;
		
		crashSound.volume = crashVolume;
		grindSound.volume = grindVolume;
		skidNoise.volume = skidVolume;
		bikeHitNoise.volume = bikeHitVolume;
	}
	
	public void Reset(){
		crashSoundPlayed = false;
		skidSoundPlayed = false;
	}
	
	void Update() {
		WheelNoise();
		GrindNoise();
		Crash();
		FreewheelNoise();
		SkidNoise();
	}
	
	void SkidNoise(){
		if(bikeState.hasFinishedLevel && !skidSoundPlayed){
			skidNoise.Play();
			skidSoundPlayed = true;
		}
	}
	
	void FreewheelNoise(){
		if(freewheelNoise.isPlaying == false && GameManager.Instance.isPaused == false){
			freewheelNoise.Play();
			freewheelNoise.volume = 0;
		} else if(freewheelNoise.volume != 0 && GameManager.Instance.isPaused == true) {
			freewheelNoise.Pause();
		}
		
		// On the ground the volume is speed/400, so 20 units/s gives 0.05; in the air it drops
		// 0.0007 a frame, so 0.05 fades out in about 71 frames.
		if(bikeState.bwInAir == false){
					freewheelNoise.volume = rigidbody.velocity.magnitude /400;
			} else if(freewheelNoise.volume >0){
						freewheelNoise.volume = freewheelNoise.volume - .0007f;
			}
	}
	
	void WheelNoise() {
		if((bikeState.bwInAir == false || bikeState.fwInAir == false)
		   && wheelNoise.isPlaying == false && bikeState.isActive && !bikeState.hasCrashed && GameManager.Instance.isPaused == false) {
			wheelNoise.Play();
		} else if(wheelNoise.volume != 0 && GameManager.Instance.isPaused == true) {
			wheelNoise.Pause();
		} else if(bikeState.bwInAir == true && bikeState.fwInAir == true && !bikeState.hasCrashed && wheelNoise.volume > .002){
			wheelNoise.volume -= .007f;
		} else if(bikeState.hasCrashed) {
			wheelNoise.volume = 0;
		}
		
		// Runs after the else-if chain and overrides its volume while a wheel is down: speed 30
		// gives 0.25, and a vertical bikeState velocity of -40 gives pitch 0.9.
		if(bikeState.bwInAir == false || bikeState.fwInAir == false){
			if(!bikeState.hasCrashed){
				wheelNoise.volume = rigidbody.velocity.magnitude/120;
				wheelNoise.pitch = 1f + bikeState.velocity.y/400f;
			}
		}
		
		
	}
	
	void GrindNoise() {
		if(grindSound.volume != 0 && GameManager.Instance.isPaused == true) {
			grindSound.Pause();
		}
		
		if((bikeState.bpInAir == false || bikeState.fpInAir == false)
		   && grindSound.isPlaying == false && bikeState.isActive && GameManager.Instance.isPaused == false) {
			grindSound.Play();
		} else if((bikeState.bpInAir == false || bikeState.fpInAir == false)
		          && bikeState.isActive && !bikeState.hasCrashed) {
			grindSound.volume = grindVolume;
		} else if((bikeState.bpInAir == true && bikeState.fpInAir == true) || bikeState.hasCrashed) {
			if(grindSound.volume != 0) {
				grindSound.volume = 0;
			}
		}
	}
	
	public void PlayHitNoiseAtVolume(float vol){
		bikeHitNoise.volume = vol;
		bikeHitNoise.Play();
	}
	
	void Crash() {	
		if(bikeState.hasCrashed == true && !crashSoundPlayed) {
			crashSound.Play();
			crashSoundPlayed = true;
	}
}

}
