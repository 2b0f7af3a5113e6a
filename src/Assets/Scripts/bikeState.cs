using UnityEngine;
using System.Collections;

// The rider's physical state, on "2. Player". Works out each physics step, from the collision messages of the
// previous step, which of the wheels and pegs touch something, manuals, grinds and flips; the other scripts
// read it and write the trick, spin and run flags they own.
public class bikeState : MonoBehaviour {

	public Collider frontWheelCollider, backWheelCollider, frontPegCollider, backPegCollider;

	// Contacts (worked out here)
	public bool fwInAir, bwInAir, fpInAir, bpInAir;
	public bool isOnManualPad;
	public Vector3 velocity, velocityLastFrame;
	public bool isGoingUp;
	public bool canTrick;
	public bool isManualling, isNoseManualling, manualPaused;
	public bool isPegging, isIcepicking, isNosepicking, isFeebling, isSmithing, grindingPaused;

	// The run
	public bool isActive, hasCrashed, hasFinishedLevel, isRagdoll;
	public bool isPedalling, hasPedalled, isPumping, hasBoosted;
	public Vector3 startPosition, startRiderPosition;

	// Tricks and spins
	public bool isTricking, isSpinning, hasSpun, shouldCrashSpin, oppoSpinEnabled;
	public float spinSpeed;

	private trickController trickController;
	private bool advancedGrindsEnabled;
	private const int railLayer = 9;
	private const float manualDelay = 0.2f;	// a wheel up for less than this is a bump, a take-off or a landing

	// What the last physics step's collision messages reported
	private bool fwTouched, bwTouched, fpTouched, bpTouched;
	private bool fwOnRail, bwOnRail, fpOnRail, bpOnRail;
	private bool padTouched;

	private float manualTime;
	private float flipAngle;
	private float lastAngle;

	void Start () {
		trickController = transform.GetComponent<trickController>();
		advancedGrindsEnabled = PlayerPrefs.GetInt("advancedGrindsEnabled") == 1;
		startPosition = transform.position;
		startRiderPosition = GameObject.Find("HipControl").transform.position;
		lastAngle = transform.eulerAngles.z;
	}

	/// <summary>
	/// Unity calls FixedUpdate before the physics step and the collision messages after it. The
	/// touched flags read here therefore come from the previous step, and they are cleared at the
	/// end so the coming step fills them again.
	/// </summary>
	void FixedUpdate () {
		fwInAir = !fwTouched;
		bwInAir = !bwTouched;
		fpInAir = !fpTouched;
		bpInAir = !bpTouched;
		isOnManualPad = padTouched;

		velocityLastFrame = velocity;
		velocity = rigidbody.velocity;
		isGoingUp = velocity.y > 0;

		bool allInAir = fwInAir && bwInAir && fpInAir && bpInAir;
		canTrick = isActive && allInAir && !hasCrashed;

		// Flips: every full turn about z in the air (a positive turn lifts the nose)
		float angle = transform.eulerAngles.z;
		if ( !allInAir ) {
			flipAngle = 0;
			hasSpun = false;
		} else if ( !hasCrashed ) {
			// DeltaAngle takes the short way round, so going from 359 to 1 adds +2, not -358.
			flipAngle += Mathf.DeltaAngle(lastAngle, angle);
			// The turn left over after a whole flip carries on to the next one. 370 degrees logs
			// one backflip and keeps 10.
			if ( flipAngle >= 360 ) {
				flipAngle -= 360;
				trickController.LogBackflip();
			} else if ( flipAngle <= -360 ) {
				flipAngle += 360;
				trickController.LogFrontflip();
			}
		}
		lastAngle = angle;

		// Manuals: one wheel down, the other wheel and both pegs up, for longer than a bump
		bool manual = !bwInAir && fwInAir && fpInAir && bpInAir;
		bool noseManual = !fwInAir && bwInAir && fpInAir && bpInAir;
		bool wasManualling = isManualling || isNoseManualling;
		// At a fixed step of 0.02 s, a wheel has to stay up for 10 steps before the manual counts.
		manualTime = ( manual || noseManual ) ? manualTime + Time.fixedDeltaTime : 0;
		isManualling = manual && manualTime >= manualDelay;
		isNoseManualling = noseManual && manualTime >= manualDelay;
		manualPaused = ( isManualling || isNoseManualling ) && velocity.sqrMagnitude < 1;
		// The manual is scored on the step it ends, whether the bike lands, crashes or lifts the
		// other wheel.
		if ( wasManualling && !isManualling && !isNoseManualling ) {
			trickController.ScoreManual();
		}

		// Grinds: pegs on a rail; feeble and smith are a peg with the other wheel on the rail
		isFeebling = advancedGrindsEnabled && bpOnRail && !fpOnRail && fwOnRail;
		isSmithing = advancedGrindsEnabled && fpOnRail && !bpOnRail && bwOnRail;
		isPegging = fpOnRail && bpOnRail;
		isIcepicking = bpOnRail && !fpOnRail && !isFeebling;
		isNosepicking = fpOnRail && !bpOnRail && !isSmithing;
		grindingPaused = ( isPegging || isIcepicking || isNosepicking || isFeebling || isSmithing ) && velocity.sqrMagnitude < 1;

		ClearContacts();
	}

	void OnCollisionEnter(Collision collision) {
		Touched(collision);
	}

	void OnCollisionStay(Collision collision) {
		Touched(collision);
	}

	private void Touched(Collision collision) {
		foreach ( ContactPoint contact in collision.contacts ) {
			Collider part = contact.thisCollider;
			bool onRail = contact.otherCollider.gameObject.layer == railLayer;
			if ( part == frontWheelCollider ) {
				fwTouched = true;
				// A collider can report several contacts in one step, so rail contact is ORed
				// across them rather than overwritten.
				fwOnRail |= onRail;
			} else if ( part == backWheelCollider ) {
				bwTouched = true;
				bwOnRail |= onRail;
			} else if ( part == frontPegCollider ) {
				fpTouched = true;
				fpOnRail |= onRail;
			} else if ( part == backPegCollider ) {
				bpTouched = true;
				bpOnRail |= onRail;
			}
			if ( ( part == frontWheelCollider || part == backWheelCollider ) && contact.otherCollider.name == "Manual Pad" ) {
				padTouched = true;
			}
		}
	}

	private void ClearContacts() {
		fwTouched = bwTouched = fpTouched = bpTouched = false;
		fwOnRail = bwOnRail = fpOnRail = bpOnRail = false;
		padTouched = false;
	}

	// Reached by SendMessageUpwards from the crash colliders, and called by bikeController.Crash (disabled by then).
	public void PlayerCrashed() {
		hasCrashed = true;
	}

	public void ResetState() {
		fwInAir = bwInAir = fpInAir = bpInAir = false;
		isOnManualPad = false;
		velocity = velocityLastFrame = Vector3.zero;
		isGoingUp = canTrick = false;
		isManualling = isNoseManualling = manualPaused = false;
		isPegging = isIcepicking = isNosepicking = isFeebling = isSmithing = grindingPaused = false;
		isActive = hasCrashed = hasFinishedLevel = isRagdoll = false;
		isPedalling = hasPedalled = isPumping = hasBoosted = false;
		isTricking = isSpinning = hasSpun = shouldCrashSpin = oppoSpinEnabled = false;
		spinSpeed = 0;
		ClearContacts();
		manualTime = 0;
		flipAngle = 0;
		// lastAngle takes the current angle so the first step after a reset does not count the
		// teleport as part of a flip.
		lastAngle = transform.eulerAngles.z;
	}
}
