/*
 * Crashes the rider when the pegs enter anything on layer 9 while the bike is active, not yet
 * crashed, and spinning or tricking, unless glitch mode or advanced grinds is switched on in
 * PlayerPrefs.
 */
using UnityEngine;

public class pegCollision : MonoBehaviour {

    #region Private Fields
    private bikeState bikeState;
    private bool glitchModeEnabled;
    private bool advancedGrindsEnabled;
    #endregion

    #region MonoBehavior Functions
    // Use this for initialization
    void Start () {
        bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();

        // Both prefs are read once at Start; a missing key reads as 0, which leaves the flag
        // false.
        if(PlayerPrefs.GetInt("glitchModeEnabled") == 1)
        {
            glitchModeEnabled = true;
        }

        if (PlayerPrefs.GetInt("advancedGrindsEnabled") == 1)
        {
            advancedGrindsEnabled = true;
        }
	}
    #endregion

    #region Private Methods
    void OnTriggerEnter(Collider col)
    {
        if (!bikeState.hasCrashed && bikeState.isActive)
        {
            if (col.gameObject.layer == 9)
            {
                if (bikeState.isSpinning || bikeState.isTricking)
                {
                    if (!glitchModeEnabled && !advancedGrindsEnabled)
                    {
                        // SendMessageUpwards reaches a PlayerCrashed handler on this object or any
                        // parent; DontRequireReceiver keeps it silent when none exists.
                        SendMessageUpwards("PlayerCrashed", SendMessageOptions.DontRequireReceiver);
                    }
                }
            }
        }
    }
    #endregion
}
