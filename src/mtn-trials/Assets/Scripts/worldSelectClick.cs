/*
 * Tweens this object's position to (0, 20, 0) over 0.2 seconds while pressed, and back to zero on
 * release.
 */
using UnityEngine;

public class worldSelectClick : MonoBehaviour {

	
	void Start () {
	
	}
	
	void OnPress (bool isDown) {
        if (isDown) {
        TweenPosition.Begin (gameObject, 0.2f, new Vector3(0f,20f,0f));
        } else {
        TweenPosition.Begin (gameObject, 0.2f, new Vector3(0f,0f,0f));
        }
    }
	
}
