/*
 * Tracks four per-level challenges for one of three difficulty tiers: finish the level, perform a
 * target trick, beat a trick score and beat a level score. Each is stored as a PlayerPrefs flag
 * keyed by GameManager.Instance.levelIdentifier. Start reads the tier and then loads the flags
 * already saved. Gameplay calls CheckTrick, CheckTrickScore, CheckLevelScore and SetLevelCompleted
 * to raise flags and cue UI text. EndOfLevel writes the flags back and advances the tier once all
 * four are set. ChallengeUnlock adds flags raised but not yet saved to GameManager's count to
 * grant reward unlocks.
 */
using UnityEngine;
using System.Collections.Generic;

public class challengeController : MonoBehaviour {
	
	// Level Challenges
	LevelChallenge currentChallenge;
	private UIController uiController;
	/// <summary>
	/// Tier 1 to 3; it picks which numbered target applies and is appended to the trick and score
	/// keys, but not to the level-completed or difficulty keys.
	/// </summary>
	private int currentChallengeDifficulty;
	
	// Challenges completed to unlock achievements/rewards
	public int numChallengesTilNextUnlock {get; set;}
	
	// Challenges
	private bool levelCompleted;
	/// <summary>
	/// These flags only turn true during play; Reset is the only place that clears them.
	/// </summary>
	private bool levelTrickCompleted;
	private bool levelTrickScoreCompleted;
	private bool levelScoreCompleted;
	
	// Use this for initialization
	void Start () {
	
		uiController = GameObject.Find("UI Root").GetComponent<UIController>();
	
		currentChallenge = GameManager.Instance.currentLevelChallenges;
		
		// Difficulty must be read first because SetCompletedChallenges builds its keys from it.
		SetChallengeDifficulty();
		SetCompletedChallenges();
	}
	
	/// <summary>
	/// Walks gameUnlocks in list order and grants at most one unlock per call: the first whose
	/// requirement is met and whose PlayerPrefs flag is not 1. A missing key reads as 0, so
	/// never-granted unlocks qualify. If none qualifies, it returns an empty GameUnlock and leaves
	/// numChallengesTilNextUnlock unchanged.
	/// </summary>
	public GameUnlock ChallengeUnlock() {
		int numChallengesCompleted = CalculateNoCompletedChallenges();
		
		// check for reward unlock
		for (int i = 0; i < GameManager.Instance.gameUnlocks.Count; i++)
		{
			if (numChallengesCompleted >= GameManager.Instance.gameUnlocks[i].challengesRequired) {
				if(PlayerPrefs.GetInt(GameManager.Instance.gameUnlocks[i].unlockName) != 1) {
					PlayerPrefs.SetInt(GameManager.Instance.gameUnlocks[i].unlockName, 1);
					Debug.Log("Unlock Name: " + GameManager.Instance.gameUnlocks[i].unlockName);
					
					if (i < GameManager.Instance.gameUnlocks.Count - 1) {
						// The gap to the next entry, e.g. requirements 5 then 12 give 7; the last
						// entry gives 0.
						numChallengesTilNextUnlock = GameManager.Instance.gameUnlocks[i+1].challengesRequired - GameManager.Instance.gameUnlocks[i].challengesRequired;
					} else {
						numChallengesTilNextUnlock = 0;
					}
					
					return GameManager.Instance.gameUnlocks[i];
				}
			}
		}
		
		// No unlocks available
		return new GameUnlock(string.Empty, 0, string.Empty, string.Empty);
	}
	
	/// <summary>
	/// Starts from GameManager's total and adds one for each flag raised this session whose key is
	/// still 0 in PlayerPrefs.
	/// </summary>
	private int CalculateNoCompletedChallenges() {
		int challengesCompleted = GameManager.Instance.CalculateNoCompletedChallenges();
		 
		int existCheckLevelAll = PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_levelCompleted");
		int existCheckLevelScore = PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_levelScore" + currentChallengeDifficulty);
		int existCheckTrickScore = PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_trickScore" + currentChallengeDifficulty);
		int existCheckTargetTrick = PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_targetTrick" + currentChallengeDifficulty);
		
		int newLevelCompleted = 0;
		int newTargetTrick = 0;
		int newTrickScore = 0;
		int newLevelScore = 0;
 
		// A flag already stored as 1 is skipped, so only challenges earned since the last save add
		// to the total.
		if (existCheckLevelAll == 0)
		{
			if (levelCompleted) {
				newLevelCompleted = 1; 
			}
		}
		if (existCheckLevelScore == 0)
		{
			if (levelScoreCompleted) {
				newLevelScore = 1; 
			}
		}
		if (existCheckTrickScore == 0)
		{
			if (levelTrickScoreCompleted) {
				newTrickScore = 1; 
			}
		}
		if (existCheckTargetTrick == 0)
		{
			if (levelTrickCompleted) {
				newTargetTrick = 1; 
			}
		}
		
		challengesCompleted += newLevelCompleted + newTargetTrick + newTrickScore + newLevelScore;
		
		return challengesCompleted;
	}
	
	private void SetChallengeDifficulty() {
		
		// Any stored value other than 2 or 3, including 0 for a missing key, falls back to tier 1.
		currentChallengeDifficulty = 1;
		
		if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_difficulty") == 2) {
			currentChallengeDifficulty = 2;
		} else if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_difficulty") == 3) {
			currentChallengeDifficulty = 3;
		}
		
	}
	
	/// <summary>
	/// Clears the flags and then reloads the saved ones, so only challenges already written by
	/// EndOfLevel survive a restart.
	/// </summary>
	public void Reset() {
		levelCompleted = false;
		levelTrickCompleted = false;
		levelTrickScoreCompleted = false;
		levelScoreCompleted = false;
		SetCompletedChallenges();
		
		// reset achievement controller
		AchievementManager.Instance.Reset();
	}
	
	public void EndOfLevel() {
		SaveCompletedChallenges();
	}
	
	/// <summary>
	/// Only sets flags to true and never clears them, so it relies on the fields starting false or
	/// on Reset clearing them first.
	/// </summary>
	private void SetCompletedChallenges() {
		
		// Load in previous achievements
		if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_levelCompleted") == 1) {
			levelCompleted = true;
		}
		
		if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_targetTrick" + currentChallengeDifficulty) == 1) {
			levelTrickCompleted = true;
		}
		
		if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_trickScore" + currentChallengeDifficulty) == 1) {
			levelTrickScoreCompleted = true;
		}
		
		if (PlayerPrefs.GetInt("Level" + GameManager.Instance.levelIdentifier + "_levelScore" + currentChallengeDifficulty) == 1) {
			levelScoreCompleted = true;
		}
	
	}
	
	/// <summary>
	/// Writes only flags that are true, so a stored 1 is never lowered back to 0.
	/// </summary>
	private void SaveCompletedChallenges() {
		
		// Save Challenge PersistData
		
		if(levelCompleted) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_levelCompleted", 1);
		}
		
		if(levelTrickCompleted) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_targetTrick" + currentChallengeDifficulty, 1);
		}
		
		if(levelTrickScoreCompleted) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_trickScore" + currentChallengeDifficulty, 1);
		}
		
		if(levelScoreCompleted) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_levelScore" + currentChallengeDifficulty, 1);
		}
	
		// When all four are done, it bumps the stored tier and re-reads it into
		// currentChallengeDifficulty; the in-memory flags are not reloaded here.
		if (levelCompleted && levelTrickCompleted && levelTrickScoreCompleted && levelScoreCompleted) {
			ChallengesCompleted();
			SetChallengeDifficulty();
		}
	}
	
	/// <summary>
	/// Tier 1 becomes 2 and tier 2 becomes 3; tier 3 stays as it is.
	/// </summary>
	private void ChallengesCompleted() {
		
		// increase level difficulty
		if (currentChallengeDifficulty == 1) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_difficulty", 2);
		} else if (currentChallengeDifficulty == 2) {
			PlayerPrefs.SetInt("Level" + GameManager.Instance.levelIdentifier + "_difficulty", 3);
		}
	}
	
	public void CheckTrick(List<TrickSegment> currentTrick) {
		
		// Tier 1 is the default target; tiers 2 and 3 replace it.
		List<TrickSegment> targetTrick = currentChallenge.targetTrick1;
		if (currentChallengeDifficulty == 2) {
			targetTrick = currentChallenge.targetTrick2;
		} else if (currentChallengeDifficulty == 3) {
			targetTrick = currentChallenge.targetTrick3;
		}
		
		// Check if the two match
		if (currentTrick.Count != targetTrick.Count)
			return;
		
		// Segments must match pairwise in order on backflips, frontflips, spins and the sequence
		// of trick ids; the first mismatch returns without any effect.
		for (int i = 0; i < currentTrick.Count; i++) {
			if (currentTrick[i].numBackflips != targetTrick[i].numBackflips) {
				return;
			}
			if (currentTrick[i].numFrontflips != targetTrick[i].numFrontflips) {
				return;
			}
			if (currentTrick[i].numSpins != targetTrick[i].numSpins) {
				return;
			}
			
			if (currentTrick[i].tricks.Count != targetTrick[i].tricks.Count) {
				return;
			}
			
			for (int j = 0; j < currentTrick[i].tricks.Count; j++) {
				if (currentTrick[i].tricks[j].id != targetTrick[i].tricks[j].id) {
					return;
				}
			}
		}
		
		// Only the first match raises the flag and shows UI text 3; later matches do nothing.
		if (!levelTrickCompleted) {
			levelTrickCompleted = true;
			uiController.ChallengeTextTweenIn(3); // next text
		}
	}
	
	public void CheckTrickScore(float TrickScore) {
		
		int targetScore = 0;
		if (currentChallengeDifficulty == 1) {
			targetScore = currentChallenge.trickScore1;
		} else if (currentChallengeDifficulty == 2) {
			targetScore = currentChallenge.trickScore2;
		} else if (currentChallengeDifficulty == 3) {
			targetScore = currentChallenge.trickScore3;
		}
		
		// Check if the target score is beaten
		if (TrickScore > targetScore && !levelTrickScoreCompleted)
		{
			// The comparison is strictly greater, so with a target of 500 a score of 500 fails and
			// 500.5 passes; the flag keeps the UI text from replaying.
			levelTrickScoreCompleted = true;
			uiController.ChallengeTextTweenIn(1); // next text
		}
	}
	
	public void SetLevelCompleted(bool completed) {
		// Passing false never clears an earlier completion.
		if (completed) {
			levelCompleted = true;
		}
	}
	
	public void CheckLevelScore(float LevelScore) {
		
		int targetScore = 0;
		if (currentChallengeDifficulty == 1) {
			targetScore = currentChallenge.levelScore1;
		} else if (currentChallengeDifficulty == 2) {
			targetScore = currentChallenge.levelScore2;
		} else if (currentChallengeDifficulty == 3) {
			targetScore = currentChallenge.levelScore3;
		}
		
		// Check if the target score is beaten
		if (LevelScore > targetScore && !levelScoreCompleted) {
			// Same strict rule as the trick score, but it cues UI text 2.
			levelScoreCompleted = true;
			uiController.ChallengeTextTweenIn(2); // next text
		}
		
		
	}
	
}
