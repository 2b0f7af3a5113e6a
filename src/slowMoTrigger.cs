/*
 * Slows game time while something is inside the trigger and brings it back afterwards, using two
 * coroutines that step Time.timeScale each frame and are stopped by name so the two never fight.
 */
using UnityEngine;
using System.Collections;

public class slowMoTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
    void OnTriggerEnter(Collider other)
    {
       StopCoroutine("SpeedUpTime");
       StopCoroutine("SlowDownTime");
       StartCoroutine("SlowDownTime");

    }

    void OnTriggerExit(Collider other)
    {
        StopCoroutine("SlowDownTime");
        StartCoroutine("SpeedUpTime");
    }

    IEnumerator SlowDownTime()
    {
        float time = Time.timeScale;

        // deltaTime is itself scaled, so the descent slows as timeScale falls; the loop exits just
        // under 0.4, then the scale is set to 0.5.
        while (time > 0.4f)
        {
            time = time - Time.deltaTime;
            Time.timeScale = time;
            yield return null;
        }

        Time.timeScale = 0.5f;
    }

    IEnumerator SpeedUpTime()
    {
        float time = Time.timeScale;

        while (time < 1f)
        {
            // Rises by two thirds of the frame's deltaTime each step, then snaps to exactly 1
            // after the loop.
            time = time + Time.deltaTime/1.5f;
            Time.timeScale = time;
            yield return null;
        }

        Time.timeScale = 1f;
    }
}
