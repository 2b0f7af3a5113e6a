/*
 * Ends a level or tutorial once. EndOfLevel sends the five tutorial scenes to EndOfTutorial. Each
 * sets hasFinishedLevel at once, so repeat calls do nothing, and starts a coroutine that waits two
 * frames plus the end of a third before looking again. Then a crash means nothing more happens,
 * and an open overlay clears the finish flag so a later call can retry. Otherwise the results,
 * achievements and unlock or end screens are shown.
 */
using UnityEngine;
using System.Collections;

public class EndOfLevelController : MonoBehaviour {
	
	private GameObject Player;
	private bikeState bikeState;
	private UIController uiController;
	private InGameMenuController menuController;
	private challengeController challengeController;
	
	// Use this for initialization
	void Start () {
		
		Player = GameObject.Find("2. Player");
		bikeState = Player.GetComponent<bikeState>();
		
		uiController = GameObject.Find("UI Root").GetComponent<UIController>();
		menuController = GameObject.Find("Middle Text").GetComponent<InGameMenuController>();
		
		challengeController = Player.GetComponent<challengeController>();
	}
	
	public void EndOfTutorial() {
		
		if(!bikeState.hasFinishedLevel && !uiController.overlayActive)
		{
			// StartCoroutine runs only up to the first yield at once, so the flag set after it is
			// in place before the coroutine checks anything.
			StartCoroutine("EndTutorialInTwoFrames");
			bikeState.hasFinishedLevel = true;
		}
		
	}
	IEnumerator EndTutorialInTwoFrames()
	{
		yield return null;
		yield return null;
		yield return new WaitForEndOfFrame();
		
		// Tutorials also need the game unpaused; if it is paused, nothing happens and
		// hasFinishedLevel stays set.
		if(!bikeState.hasCrashed && !uiController.overlayActive && !(GameManager.Instance.isPaused))
		{
			uiController.FadeOutButtons();
			uiController.EndOfTutorialTweenIn();
			GameObject.Find("Level").SendMessage("DisplayTutorialMessage", TutorialMessage.completeTutorialOne, SendMessageOptions.DontRequireReceiver);
			GameObject.Find("Level").SendMessage("DisplayEndOfTutorial", SendMessageOptions.DontRequireReceiver);
			// Marks the tutorial done under a key made from the scene name, so tutorial_3 becomes
			// Tutorial 3.
			PlayerPrefs.SetInt(Application.loadedLevelName.Replace("tutorial_", "Tutorial "), 1);
		} 
		else if(!bikeState.hasCrashed && uiController.overlayActive) 
		{
			bikeState.hasFinishedLevel = false;
		}
	}
	
	/// <summary>
	/// Exact names only; any other scene counts as a regular level.
	/// </summary>
	bool CheckIfTutorial() {
		if(Application.loadedLevelName == "tutorial_1" ||
		Application.loadedLevelName == "tutorial_2" ||
		Application.loadedLevelName == "tutorial_3" ||
		Application.loadedLevelName == "tutorial_4" ||
		Application.loadedLevelName == "tutorial_5"){
			return true;	
		}
		return false;
	}
	
	void UpdateAchievements()
	{
		//legs achievement progress
		int numRunsCompleted = PlayerPrefs.GetInt("numRunsCompleted");
		numRunsCompleted += 1;
		PlayerPrefs.SetInt("numRunsCompleted", numRunsCompleted);
		
		PlayGameServices.incrementAchievement(AchievementManager.LEGS_ACH_ID, 1);
		PlayGameServices.incrementAchievement(AchievementManager.WHEELS_ACH_ID, 1);
		
		//Catfish achievement progress
		if(PlayerPrefs.GetInt(Application.loadedLevelName + "_finished_without_crashing") != 1 
		   && !CheckIfTutorial()
		   && (PlayerPrefs.GetInt("catfish_challenge_completed") != 1) ) {
			// The per-level key makes each non-tutorial level count once, and counting stops after
			// the catfish unlock; the 50th distinct level unlocks it.
			PlayerPrefs.SetInt(Application.loadedLevelName + "_finished_without_crashing", 1);
			
			int numCompleted = PlayerPrefs.GetInt("levelsCompletedWithoutCrashing");
			numCompleted += 1;
			
			PlayerPrefs.SetInt("levelsCompletedWithoutCrashing", numCompleted);
			
			
	
			if(numCompleted >= 50) {
				PlayGameServices.unlockAchievement(AchievementManager.CATFISH_ACH_ID, true);
				PlayerPrefs.SetInt("catfish_challenge_completed", 1);
			}
		}
	}
	
	public IEnumerator EndLevelInTwoFrames()
	{
		yield return null;
		yield return null;
		yield return new WaitForEndOfFrame();
		

		if(!bikeState.hasCrashed && !uiController.overlayActive)
		{
			uiController.ClearMessageQueue();
			
			uiController.TopTextTweenOutNow();
			// Completion is recorded before ChallengeUnlock is called.
			challengeController.SetLevelCompleted(true);
			
			UpdateAchievements();
			AchievementManager.Instance.ReportAchievements();
			
			uiController.FadeOutButtons();
			
			GameUnlock unlock = challengeController.ChallengeUnlock();
			// An empty unlockName means no unlock; world unlocks also show how many challenges
			// remain until the next one.
			string unlockName = unlock.unlockName;
			
			// With a recording in progress the same messages go through RecordingFinishedTweenIn,
			// with empty strings when nothing unlocked.
			if(GameManager.Instance.recordingInProgress)
			{
				if(unlockName == "unlockWorld2" || unlockName == "unlockWorld3" || unlockName == "unlockWorld4" || unlockName == "unlockWorld5")
				{
					int numTilNextUnlock = challengeController.numChallengesTilNextUnlock;
					StartCoroutine(uiController.RecordingFinishedTweenIn(
						unlock.notificationTitle, 
						string.Empty + unlock.notificationDescription + "\n\n" + numTilNextUnlock
							+ " challenges til next unlock! ")
					);
				}
				else if(unlockName != string.Empty)
				{
					StartCoroutine(uiController.RecordingFinishedTweenIn(
						unlock.notificationTitle, 
						"\n" + unlock.notificationDescription)
					);
				}
				else
				{
					StartCoroutine(uiController.RecordingFinishedTweenIn("", ""));
				}
			}
			else //End of regular levels
			{
				if(unlockName == "unlockWorld2" || unlockName == "unlockWorld3" || unlockName == "unlockWorld4" || unlockName == "unlockWorld5")
				{
					int numTilNextUnlock = challengeController.numChallengesTilNextUnlock;
					uiController.UnlockMessageTweenIn
						(unlock.notificationTitle, 
						string.Empty + unlock.notificationDescription + "\n\n" + numTilNextUnlock
							+ " challenges til next unlock! ");
				}
				else if(unlockName != string.Empty) 
				{
					uiController.UnlockMessageTweenIn(unlock.notificationTitle, "\n" + unlock.notificationDescription);
				} 
				else 
				{
					// Only a finish with no unlock runs the menu's end sequence and the
					// end-of-level tween.
					menuController.EndOfLevelSequence();
					StartCoroutine(uiController.EndOfLevelTweenIn());
				}
			}
		} 
		else if(!bikeState.hasCrashed && uiController.overlayActive) 
		{
			bikeState.hasFinishedLevel = false;
		}
	}
	
	public void EndOfLevel() {
		if(CheckIfTutorial()) {
			EndOfTutorial();
			return;
		}
		//End level code if not ending by crashing
		if(!bikeState.hasFinishedLevel && !uiController.overlayActive)
		{
			StartCoroutine("EndLevelInTwoFrames");
			bikeState.hasFinishedLevel = true;
		}
	}
	
}
