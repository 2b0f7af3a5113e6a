/*
 * Shows how much of one world is finished. Start counts the saved completion flags for this World,
 * then draws the count as a percentage label and an animated progress bar, so the count has to be
 * taken before either display is updated.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public class WorldSelectController : MonoBehaviour {

	private UILabel progressText;
	private UIProgressBar progressSlider;
	public int World;
	private int completedChallenges;

	// Use this for initialization
	void Start () {
		progressText = transform.Find("3. Status").GetComponent<UILabel>();
		progressSlider = transform.Find("4. Progress Bar").GetComponent<UIProgressBar>();

		CalculateCompletedChallenges();
		UpdateProgressBar();
		UpdateProgressText();
	}

	private void CalculateCompletedChallenges() {
		// Checks 12 levels with 9 flags each, so 108 is the maximum count; a key counts only when
		// its saved value is exactly 1.
		for ( int x = 1; x <= 12; x++ ) {
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_targetTrick" + 1) == 1  ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_targetTrick" + 2) == 1  ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_targetTrick" + 3) == 1  ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_trickScore" + 1) == 1 ) { ++completedChallenges; } 
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_trickScore" + 2) == 1 ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_trickScore" + 3) == 1 ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_levelScore" + 1) == 1 ) { ++completedChallenges; } 
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_levelScore" + 2) == 1 ) { ++completedChallenges; }
			if ( PlayerPrefs.GetInt("Level" + World + "_" + x + "_levelScore" + 3) == 1 ) { ++completedChallenges; }
		}
	}

	private void UpdateProgressText() {
		// The cast truncates: 50 of 108 gives 46.29, shown as 46%.
		int percentage = (int) ((completedChallenges / 108f) * 100);
		progressText.text = percentage + "% COMPLETE";
	}

	private void UpdateProgressBar() {
		float endValue = completedChallenges / 108f;
		// Started by name, so the string has to match the coroutine's method name.
		StartCoroutine("AnimateSlider", endValue);
	}

	/// <summary>
	/// Steps the bar up by 0.02 each frame from 0 and then sets it to the exact target. For 0.25 it
	/// shows 0 to 0.24 over 13 frames and then snaps to 0.25.
	/// </summary>
	private IEnumerator AnimateSlider(float target) {
		float increment = 0;
		while ( increment <= target ) {
			progressSlider.value = increment;
			yield return null;
			increment += 0.02f;
		}
		progressSlider.value = target;
	}
}
