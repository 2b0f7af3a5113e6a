/*
 * Slides a child label's TweenTransform forward when the score is clicked and reverses it two
 * seconds later. The visibility flag ignores further clicks until 0.6 seconds after the reverse
 * starts.
 */
using UnityEngine;
using System.Collections;

public class TopMessageController : MonoBehaviour {
    private TweenTransform tween;
    private bool textIsVisible;

	void Start () {
        tween = transform.Find("Enable GC Label").GetComponent<TweenTransform>();
	}

    public void ScoreClicked() {
        if (!textIsVisible) {
            tween.enabled = true;
            tween.PlayForward();
            StartCoroutine("TweenOut");
            textIsVisible = true;
        }
        
    }

    IEnumerator TweenOut() {
        yield return new WaitForSeconds(2);
        tween.PlayReverse();
        yield return new WaitForSeconds(.6f);
        textIsVisible = false;
    }
}
