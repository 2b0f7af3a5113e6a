/*
 * Drives the bike's physics and its crash handling from input and bikeState flags. Start caches
 * sibling components and scene objects and also records the starting pose used by resetBike.
 * Update handles restart, boost re-arming, pump timing and the finish skid. LateUpdate checks for
 * crash conditions and runs a too-slow timer. FixedUpdate starts the run, then applies lean
 * torque, boost/racer impulses and pump forces. Coroutines and invokes are started by string name
 * so that resetBike and LateUpdate can cancel them by the same name.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bikeController : MonoBehaviour {

	private inputManager inputManager;
	private bikeState bikeState;
	private ragdollController ragdollController;
	private AnimationController animController;
	private ScoreController scoreController;
	private UIController uiController;
	private trickController trickController;
	private AudioController audioController;
	private challengeController challengeController;
	private particleManager particleManager;

	private GameObject frontWheel;
	private GameObject backWheel;
	private GameObject bike;
	private GameObject rider;
	private GameObject riderParent;
	private CameraFollow mainCameraScript;
	private bool glitchModeEnabled;

	/// <summary>
	/// Stops a second crashTimer from starting while one is pending.
	/// </summary>
	private bool crashTimerStarted;
	private float startTime;
	private float startTimer;
	/// <summary>
	/// Set when pump is let go in the air, or after PumpInAirTimer; cleared once a wheel touches
	/// down. It allows the in-air pump in FixedUpdate.
	/// </summary>
	private bool pumpReleased;
	/// <summary>
	/// Boost checks run before this flag is cleared in FixedUpdate, so BoostAndRacer can only fire
	/// on the first fixed step where both wheels are airborne.
	/// </summary>
	private bool canBoost = false;
	/// <summary>
	/// Accumulated air lean added to the stick value in RotateBike, kept within ±1.4.
	/// </summary>
	private float rotateMultiplier = 0;
	private bool pumpTimerStarted;
	/// <summary>
	/// These four stay at 1 unless glitch mode scales them in Start; they multiply the boost and
	/// racer forces.
	/// </summary>
	private float boostGlitchMultiplierUp = 1;
	private float racerGlitchMultiplierUp = 1;
	private float boostGlitchMultiplierAcross = 1;
	private float racerGlitchMultiplierAcross = 1;
	/// <summary>
	/// Angular speed on z above which RotateBike stops adding torque that would speed the spin up
	/// further.
	/// </summary>
	private float maxManualRotationSpeed = 1.8f;
	private bool skidForceApplied;
	private Vector3 initialBikeRot;
	private Vector3 initialBikePos;
	
	// Use this for initialization
	void Start () {
		inputManager = transform.GetComponent<inputManager>();
		bikeState = transform.GetComponent<bikeState>();
		ragdollController = transform.GetComponent<ragdollController>();
		animController = transform.GetComponent<AnimationController>();
		scoreController = transform.GetComponent<ScoreController>();
		uiController = GameObject.Find("UI Root").GetComponent<UIController>();
		trickController = transform.GetComponent<trickController>();
		audioController = transform.GetComponent<AudioController>();
		challengeController = transform.GetComponent<challengeController>();
		particleManager = transform.GetComponent<particleManager>();

		frontWheel = GameObject.Find("bike_mdl:FrontWheelControl");
		backWheel = GameObject.Find("bike_mdl:RearWheelControl");
		bike = GameObject.Find("riderAndBike");
		rider = GameObject.Find("HipControl");
		riderParent = GameObject.Find("PlacementControl");
		mainCameraScript = GameObject.Find("Main Camera").GetComponent<CameraFollow>();

		// Saved here and restored by resetBike.
		initialBikeRot = transform.eulerAngles;
		initialBikePos = transform.position;

		bike.animation.Play("Idle");
		bike.animation["Idle"].speed = 0.8f;

		if ( PlayerPrefs.GetInt("glitchModeEnabled") == 1 ) {
			glitchModeEnabled = true;
			racerGlitchMultiplierUp = 3.5f;
			boostGlitchMultiplierUp = 4f;
			racerGlitchMultiplierAcross = 1.3f;
			boostGlitchMultiplierAcross = 1.3f;
		}

	}
	
	// Update is called once per frame
	void Update () {

		if ( inputManager.restartCtrl && bikeState.isActive ) { 
            resetBike();
			challengeController.Reset();
        }

		// Boost is re-armed only when both wheels are down, which allows one boost or racer per
		// airtime.
		if ( !bikeState.fwInAir && !bikeState.bwInAir && bikeState.hasBoosted ) {
			bikeState.hasBoosted = false;
		}

		// Called for its effect on pumpReleased; the return value is not used.
		PumpReleaseCheck();

		// Holding pump through takeoff blocks the in-air pump until this 0.4 s timer sets
		// pumpReleased.
		if ( !pumpReleased && bikeState.bwInAir && bikeState.fwInAir && inputManager.pumpHeldForTime && !pumpTimerStarted ) {
			StartCoroutine("PumpInAirTimer");
		}

		if ( bikeState.hasFinishedLevel && !bikeState.bwInAir && !bikeState.fwInAir && !skidForceApplied && !bikeState.hasCrashed) {
			// Runs the skid push for half the skid animation's length; skidForceApplied keeps it
			// from restarting every frame.
			StartCoroutine("ApplySkidForce", (bike.animation["skid"].length / 2));
		}
		
	}

	private IEnumerator PumpInAirTimer() {
		pumpTimerStarted = true;
		yield return new WaitForSeconds(0.4f);
		pumpTimerStarted = false;
		pumpReleased = true;
	}
	/// <summary>
	/// A speed under 5 units/s (sqrMagnitude below 25) with both wheels down arms the 2.5 s
	/// crashTimer. The timer is cancelled by finishing, by crashing, or by reaching 5 units/s while
	/// not paused.
	/// </summary>
	private void LateUpdate() {
		CheckIfCrashed();
		if ( !bikeState.fwInAir && !bikeState.bwInAir && !bikeState.hasFinishedLevel && !GameManager.Instance.isPaused && !bikeState.hasCrashed && bikeState.isActive 
			&& !crashTimerStarted && bikeState.velocity.sqrMagnitude < 25 ) {
			StartCoroutine("crashTimer");
			crashTimerStarted = true;
		}

		if ( crashTimerStarted && ( bikeState.hasFinishedLevel || bikeState.hasCrashed || !GameManager.Instance.isPaused && bikeState.velocity.sqrMagnitude >= 25 ) ) {
			StopCoroutine("crashTimer");
			crashTimerStarted = false;
		}
	}

	private IEnumerator crashTimer() {
		yield return new WaitForSeconds(2.5f);
		Crash();
		uiController.TopTextTweenIn("Too slow!", 0);
		crashTimerStarted = false;
	}

	/// <summary>
	/// Letting go of pump with both wheels airborne marks it released, and the flag stays set until
	/// either wheel lands.
	/// </summary>
	private bool PumpReleaseCheck() {
		if ( bikeState.bwInAir && bikeState.fwInAir && !inputManager.pumpCtrl && !pumpReleased ) {
			pumpReleased = true;
		} else if ( pumpReleased ) {
			if ( !bikeState.bwInAir || !bikeState.fwInAir ) {
				pumpReleased = false;
			}
		}
		return pumpReleased;
	}

	private void BailCheck() {
		if ( !bikeState.hasCrashed && bikeState.isActive && !bikeState.isPedalling ) {
			if ( inputManager.pumpDoubleTap && inputManager.joystickDoubleTapForCrashes || Input.GetKeyDown("b") ) { 
        		Crash(); 
    		}
		}
	}

    /// <summary>
    /// Every crash adds to the saved slam count, and the achievement is incremented only for the
    /// first 666. Unless the named challenge flag is saved as 1, every level's no-crash flag and
    /// the counter go back to 0.
    /// </summary>
    private void UpdateAchievements() {
        int numOfSlams = PlayerPrefs.GetInt("numOfSlams");
        numOfSlams++;
        PlayerPrefs.SetInt("numOfSlams", numOfSlams);
        if ( numOfSlams <= 666 ) {
            PlayGameServices.incrementAchievement(AchievementManager.BAD_LUCK_ACH_ID, 1);
        }

        if ( PlayerPrefs.GetInt("catfish_challenge_completed") != 1 ) {
            foreach ( LevelChallenge challenge in GameManager.Instance.challengeDictionary.Values ) {
                PlayerPrefs.SetInt(challenge.levelFileName + "_finished_without_crashing", 0);
            }
            PlayerPrefs.SetInt("levelsCompletedWithoutCrashing", 0);
        }

    }

    /// <summary>
    /// isRagdoll is set here so that the first branch of CheckIfCrashed does not call Crash again
    /// for the same crash.
    /// </summary>
    public void Crash() {
        UpdateAchievements();
        ragdollController.EnableRagdoll(1);
        bikeState.isRagdoll = true;
        trickController.enabled = false;
        animController.enabled = false;
        bikeState.enabled = false;
        bikeState.PlayerCrashed();
        ragdollController.ApplyCrashForce();
        inputManager.DisableButtonsWithAlphaTween();
        if ( bikeState.hasFinishedLevel == false ) {
            uiController.ClearMessageQueue();
            uiController.CrashMessage();
        }
    }

    private IEnumerator StopKamcordRecordingWithDelay() {
        yield return new WaitForSeconds(4);
    }

	/// <summary>
	/// Runs each LateUpdate while active. Pedalling, or glitch mode on a manual pad, returns before
	/// both the crash checks and the overlay tweens.
	/// </summary>
	private void CheckIfCrashed() {

		if ( bikeState.isActive ) {

			if ( !bikeState.isRagdoll && bikeState.hasCrashed ) {
				Crash();
			}
			else if ( bikeState.isPedalling ) {
				return;
			} else if ( glitchModeEnabled && bikeState.isOnManualPad ) {
				return;
			}
			else {

				// Wheel contact while a spin or trick is flagged always crashes; peg contact in
				// the same state crashes only outside glitch mode.
				if ( !bikeState.hasCrashed && bikeState.shouldCrashSpin && ( !bikeState.fwInAir || !bikeState.bwInAir ) ) {
					Crash();
				}
				else if ( !bikeState.hasCrashed && bikeState.isTricking && ( !bikeState.fwInAir || !bikeState.bwInAir ) ) {
					Crash();
				}
				else if ( !bikeState.hasCrashed && bikeState.shouldCrashSpin && ( !bikeState.fpInAir || !bikeState.bpInAir ) ) {
					if ( !glitchModeEnabled ) {
						Crash();
					}
				}
				else if ( !bikeState.hasCrashed && bikeState.isTricking && ( !bikeState.fpInAir || !bikeState.bpInAir ) ) {
					if ( !glitchModeEnabled ) {
						Crash();
					}
				}
				else if ( !glitchModeEnabled && !bikeState.hasCrashed &&  ( ( bikeState.velocity.sqrMagnitude - bikeState.velocityLastFrame.sqrMagnitude) < -700 ) )  {

					Crash();
					uiController.TopTextTweenIn("SLAM! Ride smoother, yo!", 0.1f);
				}

			}

			// Runs every frame after a crash; overlayActive keeps the tween from being started
			// again each frame.
			if ( bikeState.hasCrashed && !bikeState.hasFinishedLevel && !uiController.overlayActive && !GameManager.Instance.recordingInProgress ) { 
				uiController.CrashTweenIn();
			} else if ( bikeState.hasCrashed && GameManager.Instance.recordingInProgress && !uiController.overlayActive ) {
				StartCoroutine( uiController.RecordingFinishedTweenIn(string.Empty, string.Empty) );
			} else if ( bikeState.hasCrashed && !uiController.overlayActive ) {
				uiController.CrashTweenIn();
			}

		}

		
	}

	private void StartSequence() {
		bikeState.isActive = true;
		animController.StartIdleHopOn();

		// StartForce fires 0.36 s later (0.4 × 0.9).
		StartCoroutine("StartForce", 0.4f );
	}

	private IEnumerator StartForce(float time) {
		yield return new WaitForSeconds(time * 0.9f );
		rigidbody.isKinematic = false;
		// Scaled by fixedDeltaTime. At 0.02 the divisor is 1, giving 180 once, followed by 0.3 s
		// of smaller pushes from ApplyStartForce.
		rigidbody.AddForce(Vector3.right * 180 / (Time.fixedDeltaTime * 50), ForceMode.Acceleration);
		startTimer = 0;
		startTime = Time.time;
		InvokeRepeating("ApplyStartForce", 0, 0.01f);
	}

	/// <summary>
	/// Called every 0.01 s. At fixedDeltaTime 0.02 each call adds about 4.17 (5 / 1.2), until 0.3 s
	/// have passed since StartForce and the invoke cancels itself.
	/// </summary>
	private void ApplyStartForce() {
		if ( startTimer < 0.3 ) {	
			rigidbody.AddForce(Vector3.right * 5 / (Time.fixedDeltaTime * 60), ForceMode.Acceleration);	
			startTimer = Time.time - startTime;
		} else {
			CancelInvoke("ApplyStartForce");
		}
	}

	private void FixedUpdate() {

		//////////////////////////////////////////////
		// Start 
		//////////////////////////////////////////////
		if ( !bikeState.isActive ) {
			// While inactive, pressing pump starts the run, but only when no idle trick animation
			// is playing.
			if ( inputManager.pumpCtrl  && !animController.IdleTrickPlaying() ) {
				StartSequence();
			}
		}

		//////////////////////////////////////////////
		// Rotation
		//////////////////////////////////////////////
		if ( !bikeState.hasCrashed ) {
			RotateBike();
		}

		//////////////////////////////////////////////
		// Racer & Boost
		//////////////////////////////////////////////
		if ( canBoost ) {
		 	if ( inputManager.swipeRight || inputManager.swipeUp || Input.GetKey("1") || Input.GetKey("2") || inputManager.shouldBoost || inputManager.shouldRacer ) {
				BoostAndRacer();
			}
		}

		if ( bikeState.fwInAir && bikeState.bwInAir && canBoost ) {
			canBoost = false;
		} else if ( !bikeState.fwInAir || !bikeState.bwInAir ) {
			if ( !canBoost ) {
				canBoost = true;
			}
		}

		//////////////////////////////////////////////
		// Pump
		//////////////////////////////////////////////

		if ( ( !bikeState.fwInAir || !bikeState.bwInAir ) && ( inputManager.pumpCtrl && !bikeState.isOnManualPad ) || bikeState.isPedalling ) {
			PumpBike();
		} else if ( inputManager.pumpCtrl && bikeState.fwInAir && bikeState.bwInAir && ( pumpReleased || !inputManager.pumpHeldForTime ) ) {
			PumpBike();
		} else {
			if ( bikeState.isPumping ) {
				bikeState.isPumping = false;
			}
		}

		if ( !bikeState.fpInAir || !bikeState.bpInAir ) {
			if ( inputManager.pumpCtrl ) {
			 	PumpOnRail();
			}
		}
	}

	private void resetBike() {

		// Cancels pending timers, invokes and coroutines so that a restart gets no stray crash,
		// start or skid force.
		particleManager.Reset();
		crashTimerStarted = false;
		StopCoroutine("crashTimer");
		canBoost = false;
		pumpReleased = true;
		rotateMultiplier = 0;

		trickController.enabled = true;
		animController.enabled = true;
		bikeState.enabled = true;
		bikeState.isActive = false;
		Quaternion rot = Quaternion.Euler(0,0,0);
		rigidbody.rotation = rot;
		transform.rotation = rot;
		bike.transform.rotation = Quaternion.Euler(0,0,0);
		// This position is overwritten later by initialBikePos, so the later assignment is the one
		// that stays.
		transform.position = bikeState.startPosition;
		ragdollController.DisableRagdoll();
		rider.transform.parent = riderParent.transform;
		rider.transform.rotation = Quaternion.Euler(0,0,0);
		rider.transform.position = bikeState.startRiderPosition;
		transform.position = initialBikePos;
		transform.eulerAngles = initialBikeRot;
		bikeState.ResetState();
		scoreController.Reset();
		trickController.Reset();
		audioController.Reset();	
		// Velocities are cleared while the body is non-kinematic. One frame later it becomes
		// kinematic, and it stays that way until StartForce releases it.
		rigidbody.isKinematic = false;
		rigidbody.angularVelocity = Vector3.zero;
		rigidbody.velocity = Vector3.zero;
		StartCoroutine("SetKinematicAfterOneFrame");
		bikeState.isSpinning = false;
		mainCameraScript.ResetCameraLocation();
		animController.Reset();
		CancelInvoke("ApplyStartForce");
		StopCoroutine("StartForce");
		CancelInvoke("SkidForce");
		StopCoroutine("ApplySkidForce");
		skidForceApplied = false;
		
	}

	private IEnumerator SetKinematicAfterOneFrame() {
		yield return null;
		rigidbody.isKinematic = true;
	}
	
	private void RotateBike() {

		// Lean builds rotateMultiplier faster on the ground than in the air. Holding full lean in
		// the air adds 0.75 per second, reaching the 1.4 cap after about 1.87 s. With no lean it
		// shrinks each step, for example 1.4 to 1.25.
		if ( inputManager.leanCtrl < -0.25f && !bikeState.fwInAir && !bikeState.bwInAir  ) {
			rotateMultiplier = rotateMultiplier - Time.deltaTime * 0.62f;
		} else if ( inputManager.leanCtrl > 0.2f && !bikeState.fwInAir && !bikeState.bwInAir  ) {
			rotateMultiplier = rotateMultiplier + Time.deltaTime * 0.85f;
		} else if ( inputManager.leanCtrl < -0.3f && bikeState.fwInAir && bikeState.bwInAir ) {
			rotateMultiplier = rotateMultiplier - Time.deltaTime * 0.52f;
		} else if ( inputManager.leanCtrl > 0.27f && bikeState.fwInAir && bikeState.bwInAir ) {
			rotateMultiplier = rotateMultiplier + Time.deltaTime * 0.75f;
		} else {
			rotateMultiplier = rotateMultiplier / 1.12f;
		}

		if ( rotateMultiplier > 1.4f ) {
			rotateMultiplier = 1.4f;
		} else if ( rotateMultiplier < -1.4f ) {
			rotateMultiplier = -1.4f;
		}

		float lean = inputManager.leanCtrl;
		// Moves any nonzero lean 0.05 further from zero, so 0.5 becomes 0.55, for a torque of -44
		// in the one-wheel case.
		if ( lean != 0 ) {
			lean = lean > 0 ? lean + 0.05f : lean - 0.05f;
		}

		// One Wheel Down
		if ( !bikeState.fwInAir && bikeState.bwInAir || bikeState.fwInAir && !bikeState.bwInAir && bikeState.fpInAir && bikeState.bpInAir ) {
			// Torque against the current spin is always applied. Torque in the same direction is
			// added only below maxManualRotationSpeed, and nothing is added when the z spin is
			// exactly 0.
			if ( rigidbody.angularVelocity.z > 0 && lean > 0 ) { 
				rigidbody.AddTorque(Vector3.forward * -lean * 80, ForceMode.Force);
			} else if ( rigidbody.angularVelocity.z < 0 && lean < 0 ) { 
				rigidbody.AddTorque(Vector3.forward * -lean * 80, ForceMode.Force);
			} else {
				if ( rigidbody.angularVelocity.z > 0 ) {
					if ( rigidbody.angularVelocity.z < maxManualRotationSpeed ) {
						rigidbody.AddTorque(Vector3.forward * -lean * 80, ForceMode.Force);
					}
				} else if ( rigidbody.angularVelocity.z < 0 ) {
					if ( rigidbody.angularVelocity.z > -maxManualRotationSpeed ) {
						rigidbody.AddTorque(Vector3.forward * -lean * 80, ForceMode.Force);
					}
				}
			}
		}
		// Pegs Down
		else if ( bikeState.fpInAir == false || bikeState.bpInAir == false ) {
			if ( bikeState.isFeebling == false && bikeState.isSmithing == false  ) {			
				rigidbody.AddTorque(Vector3.forward * -lean * 55, ForceMode.Force);
			}
		} 
		// Both Wheels Up
		else if ( bikeState.fwInAir && bikeState.bwInAir && bikeState.fpInAir && bikeState.bpInAir ) {			
			// In the air the accumulated rotateMultiplier adds to the stick value, so holding lean
			// speeds up the flip over time.
			rigidbody.AddTorque(Vector3.forward * -(lean + rotateMultiplier) * 55, ForceMode.Force);
		}
	}

	private void PumpOnRail() {
		rigidbody.AddForce(transform.right * 2);
		rigidbody.AddForce(-Vector3.up * 2);
	}
	
	private void PumpBike() {

		if ( !bikeState.isPumping ) {
			bikeState.isPumping = true;
		}
		
		// Pump forces apply only while both fp and bp flags report airborne.
		if ( bikeState.fpInAir && bikeState.bpInAir ) {			
			if ( !bikeState.fwInAir && !bikeState.bwInAir ) {
				rigidbody.AddForceAtPosition(backWheel.transform.forward * 7.5f, backWheel.transform.position);
				rigidbody.AddForceAtPosition(frontWheel.transform.forward * 7.5f, frontWheel.transform.position);
				// With both wheels down the bike is pressed into the ground until it rises at 3
				// units/s, and after that it gets a small lift.
				if ( rigidbody.velocity.y < 3 ) {
					rigidbody.AddForceAtPosition(-Vector3.up * 7, backWheel.transform.position);
					rigidbody.AddForceAtPosition(-Vector3.up * 7, frontWheel.transform.position);
				} else if ( rigidbody.velocity.y >= 3 ) {
					rigidbody.AddForceAtPosition(Vector3.up * 0.5f, backWheel.transform.position);
					rigidbody.AddForceAtPosition(Vector3.up * 0.5f, frontWheel.transform.position);
				}
			} else if ( !bikeState.bwInAir ) {
				rigidbody.AddForceAtPosition(Vector3.right * 10, backWheel.transform.position);
				if ( rigidbody.velocity.y >= 0 ) {
					rigidbody.AddForceAtPosition(backWheel.transform.up * 3, backWheel.transform.position);
				}

				if ( bikeState.isManualling && !bikeState.isOnManualPad ) {
					rigidbody.AddForceAtPosition(Vector3.right * 3, backWheel.transform.position);
				}

			} else if ( !bikeState.fwInAir ) {
				rigidbody.AddForceAtPosition(Vector3.right * 10, frontWheel.transform.position);
				rigidbody.AddForceAtPosition(-frontWheel.transform.up * 3, frontWheel.transform.position);

				if ( bikeState.isNoseManualling && !bikeState.isOnManualPad ) {
					rigidbody.AddForceAtPosition(Vector3.right * 3, backWheel.transform.position);
				}


			} else if ( bikeState.fwInAir && bikeState.bwInAir ) {
				// In the air it pulls down by 28.5 until the fall speed reaches 28.
				if (rigidbody.velocity.y > -28  ) {
					rigidbody.AddForce(Vector3.down * 28.5f);
				}
			}
		}
	}
	
	private void BoostAndRacer() {
		// Boost Air
		if ( bikeState.fwInAir && bikeState.bwInAir && bikeState.fpInAir && bikeState.bpInAir ) {
			// Boost needs an upward-moving bike and no earlier boost this airtime. For a velocity
			// of (8, 4) it applies 88 to the left and 36 upward, before glitch multipliers.
			if ( ( inputManager.swipeUp || Input.GetKey("1") || inputManager.shouldBoost ) && !bikeState.hasBoosted && bikeState.isGoingUp ) {
				if (rigidbody.velocity.x > 5) {
					rigidbody.AddForce(Vector3.left * bikeState.velocity.x * 11 * boostGlitchMultiplierAcross );
					rigidbody.AddForce(Vector3.up * bikeState.velocity.y * 9 * boostGlitchMultiplierUp );
				} else {
					rigidbody.AddForce(Vector3.left * bikeState.velocity.x * 4 * boostGlitchMultiplierAcross );
					rigidbody.AddForce(Vector3.up * bikeState.velocity.y * 8 * boostGlitchMultiplierUp );
				}
				rotateMultiplier = 0;
				bikeState.hasBoosted = true;
				uiController.BoostRacerTweenIn("BOOST!");
			}
		}

		if ( bikeState.fwInAir && bikeState.bwInAir && bikeState.fpInAir && bikeState.bpInAir ) {
			// hasBoosted may have just been set by the boost block, so boost and racer cannot both
			// fire in one step.
			if ( ( inputManager.swipeRight || Input.GetKey("2") || inputManager.shouldRacer ) && !bikeState.hasBoosted ) {

					rigidbody.AddForce(transform.right * bikeState.velocity.x * 13 * racerGlitchMultiplierAcross );
					rigidbody.AddForce(Vector3.right * bikeState.velocity.x * 4 * racerGlitchMultiplierAcross );
					rigidbody.AddForce(-Vector3.up * bikeState.velocity.y * 15 * racerGlitchMultiplierUp );
					bikeState.hasBoosted = true;
					uiController.BoostRacerTweenIn("RACER!");
					rotateMultiplier = 0;
			}
	    }
	}

	
	/// <summary>
	/// SkidForce runs every 0.1 s for the given time, pushing left by 100 only while x velocity is
	/// above 17.
	/// </summary>
	private IEnumerator ApplySkidForce(float time) {
		skidForceApplied = true;
		InvokeRepeating("SkidForce", 0, 0.1f);
		yield return new WaitForSeconds(time);
		CancelInvoke("SkidForce");
	}

	private void SkidForce() {
		if ( rigidbody.velocity.x > 17 ) {
			rigidbody.AddForce(Vector3.left * 100);
		}
	}
}
