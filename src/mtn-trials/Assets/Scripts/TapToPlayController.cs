using UnityEngine;
using System.Collections;

public class TapToPlayController : MonoBehaviour
{
    
    private TweenAlpha alphaTween;
    //Track if tween has started for resetting coroutine so that we don't disable iteself before starting.
    private bool tweenStarted;

    void Start() {
        // The panel starts fully transparent; WaitToTweenAlpha fades it to 0.9 alpha over 2.5
        // seconds after a 7 second wait.
        GetComponent<UIPanel>().alpha = 0;
        StartCoroutine("WaitToTweenAlpha");

    }

    IEnumerator WaitToTweenAlpha() {
        this.tweenStarted = false;        
        yield return new WaitForSeconds(7);
        alphaTween = TweenAlpha.Begin(gameObject, 2.5f, 0.9f);
        tweenStarted = true;
    }

    public void setAlphaToZeroAndRestartCoroutine() {
        //Reset tween and wait for another 7 seconds.
        if (tweenStarted) {
            alphaTween.enabled = false;
        }
        GetComponent<UIPanel>().alpha = 0;
        // Stopping by the same string name first leaves only one pending wait, so each call
        // restarts the full 7 seconds.
        StopCoroutine("WaitToTweenAlpha");
        StartCoroutine("WaitToTweenAlpha");
    }
    void Update() {
    }
}
