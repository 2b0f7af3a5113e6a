/*
 * Drives the end-of-level menu panel for one level. At Start it finds its child widgets and the
 * level's challenge data, then shows the challenge texts, completion dots, high score and a
 * ten-step progress bar, all read from PlayerPrefs keys built as "Level" + levelNumber + a suffix.
 * EndOfLevelSequence snapshots the challenge flags, lets the challenge controller update them, and
 * starts two coroutines. UpdateProgress reveals newly completed challenges and announces unlocks,
 * while UpdateScore counts the score label up. currentDifficulty picks which tier's challenges are
 * shown and unlockedDifficulty gates them; ResetDisplayedInfo stops the coroutines and restores
 * the resting state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using System.Collections;

public class InGameMenuController : MonoBehaviour {

	/// <summary>
	/// High score as stored before this run's score is saved; UpdateScore compares the count-up
	/// against it to decide when the high score label starts following the count.
	/// </summary>
	private int currentHighScore;

	private UIController uiController;
	
	private LevelChallenge levelData;
	
	public AudioSource challengeSound;
	public AudioSource difficultySwipe;

	private challengeController challengeController;
	private ScoreController scoreController;

	/// <summary>
	/// Level key used inside every PlayerPrefs key here; replaced from GameManager in Start.
	/// </summary>
	private string levelNumber = "none";
	/// <summary>
	/// Tier whose challenges are shown, 1 easy to 3 hard; unlockedDifficulty is the highest stored
	/// tier and is not clamped, so it can exceed 3.
	/// </summary>
	private int currentDifficulty = 1;
	private int unlockedDifficulty = 1;

	private UIPanel containerPanel;
	private UICenterOnChild centerOnChild;
	private UIScrollView scrollView;
	private SpringPanel springpanel;

	private UILabel levelNameLabel; 

	private UILabel challenge1Label;
	private UILabel challenge2Label;
	private UILabel challenge3Label;
	private UILabel challenge4Label;

	private UILabel highScoreLabel;
	private TweenScale highScoreButtonTween;
	
	private UILabel levelScoreLabel;

	private GameObject difficultyHighlight;
	private GameObject highlightEasy;
	private GameObject highlightMedium;
	private GameObject highlightHard;

	/// <summary>
	/// Where the highlight currently sits, so AnimateDifficultyHighlight only plays the swipe sound
	/// and tweens when the target tier differs.
	/// </summary>
	private int difficultyHighlightPosition = 1;

	private UISprite challenge_Sprite_1;
	private UISprite challenge_Sprite_2;
	private UISprite challenge_Sprite_3;
	private UISprite challenge_Sprite_4;
	
	private UISlider progressSlider;

	private TweenScale tween1;
	private TweenScale tween2;
	private TweenScale tween3;
	private TweenScale tween4;
	
	/// <summary>
	/// Unity calls no Start on a MonoBehaviour disabled in Awake, so on the five tutorial scenes
	/// none of the lookups in Start run.
	/// </summary>
	void Awake () {
		//if on certain levels, disable entire script
		if (Application.loadedLevelName == "tutorial_1") {
			enabled = false;
		} else if (Application.loadedLevelName == "tutorial_2") {
			enabled = false;
		} else if (Application.loadedLevelName == "tutorial_3") {
			enabled = false;
		} else if (Application.loadedLevelName == "tutorial_4") {
			enabled = false;
		} else if (Application.loadedLevelName == "tutorial_5") {
			enabled = false;
		}

	}

	void Start () {
		uiController = GameObject.Find("UI Root").GetComponent<UIController>();
		
		levelNumber = GameManager.Instance.levelIdentifier;
		
		// Replaces any AudioSource assigned in the inspector with the one on this object;
		// difficultySwipe is not reassigned and must come from the inspector.
		challengeSound = transform.GetComponent<AudioSource>();

		// Each Find depends on an exact child name in the hierarchy; if a child is renamed, Find
		// returns null and the GetComponent call throws.
		highScoreLabel = transform.Find("1. High Score").GetComponent<UILabel>();
		highScoreButtonTween = transform.Find("0. High score button").GetComponent<TweenScale>();
		levelScoreLabel = transform.Find("2a. Level Score").GetComponent<UILabel>();
		levelNameLabel = transform.Find("2. Level Title").GetComponent<UILabel>();

		difficultyHighlight = transform.Find("3d. Difficulty Highlight").gameObject;
		highlightEasy = transform.Find("3d. Easy_Position").gameObject;
		highlightMedium = transform.Find("3d. Medium_Position").gameObject;
		highlightHard = transform.Find("3d. Hard_Position").gameObject;

		challenge1Label = transform.Find("5. Challenge1").GetComponent<UILabel>();
		challenge2Label = transform.Find("6. Challenge2").GetComponent<UILabel>();
		challenge3Label = transform.Find("7. Challenge3").GetComponent<UILabel>();
		challenge4Label = transform.Find("8. Challenge4").GetComponent<UILabel>();
		
		// The enabled state of each dot sprite is the visible "done" mark for its challenge, and
		// UpdateProgress also reads it back as "already done".
		challenge_Sprite_1 = transform.Find ("5. Challenge1/Challenge_Sprite_1/Challenge_Sprite_1_dot").GetComponent<UISprite>();
		challenge_Sprite_2 = transform.Find ("6. Challenge2/Challenge_Sprite_2/Challenge_Sprite_2_dot").GetComponent<UISprite>();
		challenge_Sprite_3 = transform.Find ("7. Challenge3/Challenge_Sprite_3/Challenge_Sprite_3_dot").GetComponent<UISprite>();
		challenge_Sprite_4 = transform.Find ("8. Challenge4/Challenge_Sprite_4/Challenge_Sprite_4_dot").GetComponent<UISprite>();

		progressSlider = transform.Find("4. Progress Bar").GetComponent<UISlider>();


		// Both components must sit on the object named "2. Player"; EndOfLevelSequence calls into
		// them.
		challengeController = GameObject.Find("2. Player").GetComponent<challengeController>();
		scoreController = GameObject.Find("2. Player").GetComponent<ScoreController>();

		levelData = GameManager.Instance.currentLevelChallenges;

		// Fallback when GameManager has no current challenges: scans challengeDictionary for an
		// entry whose levelFileName equals the loaded scene. On each pass it calls
		// SetCurrentChallenges with the last matching key found so far, which stays empty until a
		// match, then rereads currentLevelChallenges.
		if (levelData == null) {
			string key_current = string.Empty;
			foreach (KeyValuePair<string, LevelChallenge> kvp in GameManager.Instance.challengeDictionary){
				if(kvp.Value.levelFileName == Application.loadedLevelName){
					key_current = kvp.Key;
				}
				GameManager.Instance.SetCurrentChallenges(key_current);
				levelData = GameManager.Instance.currentLevelChallenges;
			}
		}

		// The tweens must exist before ResetDisplayedInfo can reset them.
		SetupSpriteTweens();

		// Must run before SetHighScore and UpdateDisplayedInfo, since SetPanelText reads
		// unlockedDifficulty to choose between challenge text and "Locked!".
		UnlockedDifficulty(); 

		SetHighScore();
		// Passing the unclamped tier works because SetPanelText and MoveDifficultyHighlight treat
		// any value from 3 up as hard.
		UpdateDisplayedInfo(unlockedDifficulty);

		levelNameLabel.text = levelData.levelName;
		// The score label starts out holding the level name, but UpdateScore replaces the text
		// before fading the label in.
		levelScoreLabel.text = levelData.levelName;

		MoveDifficultyHighlight();
		SetProgressSlider();
	}
	
	/// <summary>
	/// Each dot gets a 0.7 s ping-pong tween between its current scale and half size. Begin starts
	/// the tween, so it is disabled at once to keep the dots still.
	/// </summary>
	private void SetupSpriteTweens () {
		Vector3 toScale = new Vector3 (0.5f, 0.5f, 1.0f);
		
		tween1 = TweenScale.Begin(challenge_Sprite_1.gameObject, 0.7f, toScale);
		tween1.style = UITweener.Style.PingPong;
		tween1.enabled = false;
		
		tween2 = TweenScale.Begin(challenge_Sprite_2.gameObject, 0.7f, toScale);
		tween2.style = UITweener.Style.PingPong;
		tween2.enabled = false;
		
		tween3 = TweenScale.Begin(challenge_Sprite_3.gameObject, 0.7f, toScale);
		tween3.style = UITweener.Style.PingPong;
		tween3.enabled = false;
		
		tween4 = TweenScale.Begin(challenge_Sprite_4.gameObject, 0.7f, toScale);
		tween4.style = UITweener.Style.PingPong;
		tween4.enabled = false;
	}
	
	/// <summary>
	/// ResetToBeginning puts each dot back at its start scale before disabling it, so stopping
	/// mid-pulse does not leave a dot shrunk.
	/// </summary>
	private void ResetSpriteTweens () {
		tween1.ResetToBeginning();
		tween1.enabled = false;
		
		tween2.ResetToBeginning();
		tween2.enabled = false;
		
		tween3.ResetToBeginning();
		tween3.enabled = false;
		
		tween4.ResetToBeginning();
		tween4.enabled = false;
	}
	
	//set this up as an IEnumerator
	private IEnumerator UpdateScore () {
		//give a bit of time before we start to tick things up(should wait end of trick but not sure how to do that in here yet)
		yield return new WaitForSeconds(1f);
		
		//timeMult is a multiplier based on fps
		float timeMult = 60.0f * Time.deltaTime;

		SetProgressSlider();
		
		//tween out the lvel name to show score only
		TweenAlpha.Begin (levelNameLabel.gameObject, 0.2f, 0f);
		// The level name fades out while the score label fades in from "0"; the two labels take
		// turns being visible.
		levelScoreLabel.text = "0";
		TweenAlpha.Begin (levelScoreLabel.gameObject, 0.2f, 1f);
		yield return new WaitForSeconds(0.5f);

		int levelScore = scoreController.GetLevelScore();
		// Spreads the count over about 50 frames at any frame rate. At 60 fps timeMult is about 1
		// and the divisor 50, so a score of 2500 rises 50 per frame; at 30 fps the divisor is 25
		// and it rises 100 per frame over 25 frames. Max(1, …) keeps the divisor above zero when a
		// frame lasts over about 0.83 s.
		int scoreSegment = levelScore / Mathf.Max(1, (int)(50f / timeMult));
		// A score below the divisor, e.g. 30 with divisor 50, gives a step of 0 that would never
		// advance the loop, so the step is forced to 1.
		if(scoreSegment < 1){
			scoreSegment = 1;
		}

		bool advancedOptionsEnabled = false;

		// With either advanced option on, the high score label is never raised, just as
		// EndOfLevelSequence then skips the high score button highlight.
		if(PlayerPrefs.GetInt("glitchModeEnabled") == 1 || PlayerPrefs.GetInt("advancedGrindsEnabled") == 1){
			advancedOptionsEnabled = true;
		}
		
		// One step per frame; a score of 0 skips the loop and leaves the label at "0".
		for(int i = 0; i < levelScore; i += scoreSegment){
			if(i > currentHighScore && !advancedOptionsEnabled){
				highScoreLabel.text = "HIGH SCORE: " + i.ToString();
			}
			levelScoreLabel.text = i.ToString();
			yield return null;
		}
		
		// The loop stops before reaching levelScore, so the final record and label value are
		// written here.
		if(levelScore > currentHighScore && !advancedOptionsEnabled){
			highScoreLabel.text = "HIGH SCORE: " + levelScore.ToString();
		}
		
		//set it to the end value just in case (b/c of rounding issues)
		levelScoreLabel.text = levelScore.ToString();
 		// The score stays visible for four seconds before the level name returns.
 		yield return new WaitForSeconds(4f);

		FadeLevelNameBackIn();
	}
	
	private void FadeLevelNameBackIn () {
		TweenAlpha.Begin (levelNameLabel.gameObject, 0.4f, 1f);
		TweenAlpha.Begin (levelScoreLabel.gameObject, 0.4f, 0f);
	}
	
	/// <summary>
	/// Each flag is true when that challenge's PlayerPrefs value changed during this run. A
	/// challenge counts as done when it just changed or its dot was already lit. Code before the
	/// first yield runs inside the StartCoroutine call, so the unlock checks see unlockedDifficulty
	/// as it was at that moment.
	/// </summary>
	private IEnumerator UpdateProgress (bool c1, bool c2, bool c3, bool c4) {
		

		 // On the hard tier the next-level button is highlighted when all four count as done and
		 // the all-completed flag is not yet set.
		 if(unlockedDifficulty == 3 && PlayerPrefs.GetInt("Level" + levelNumber + "_allChallengeCompleted") != 1) {
			if(c1 || challenge_Sprite_1.enabled) {
				if(c2 || challenge_Sprite_2.enabled) {
					if(c3 || challenge_Sprite_3.enabled) {
						if(c4 || challenge_Sprite_4.enabled) {
							uiController.HighlightNextLevelButton();

						}
					}
				}
			}
		} 

		// A completed easy tier announces medium once; the stored flag stops the message from
		// repeating on later runs.
		if(unlockedDifficulty == 1 && PlayerPrefs.GetInt("Level" + levelNumber + "_mediumChallengesUnlocked") != 1) {
			if(c1 || challenge_Sprite_1.enabled) {
				if(c2 || challenge_Sprite_2.enabled) {
					if(c3 || challenge_Sprite_3.enabled) {
						if(c4 || challenge_Sprite_4.enabled) {
							uiController.TopTextTweenIn("Medium challenges unlocked!", 0.4f);
							PlayerPrefs.SetInt("Level" + levelNumber + "_mediumChallengesUnlocked", 1);
						}
					}
				}
			}	
		}

		if(unlockedDifficulty == 2 && PlayerPrefs.GetInt("Level" + levelNumber + "_hardChallengesUnlocked") != 1) {
			if(c1 || challenge_Sprite_1.enabled) {
				if(c2 || challenge_Sprite_2.enabled) {
					if(c3 || challenge_Sprite_3.enabled) {
						if(c4 || challenge_Sprite_4.enabled) {
							PlayerPrefs.SetInt("Level" + levelNumber + "_hardChallengesUnlocked", 1);
							uiController.TopTextTweenIn("Hard challenges unlocked!", 0.4f);
							
						}
					}
				}
			}	
		}

		if(unlockedDifficulty == 3 && PlayerPrefs.GetInt("Level" + levelNumber + "_allChallengeCompleted") != 1) {
			if(c1 || challenge_Sprite_1.enabled) {
				if(c2 || challenge_Sprite_2.enabled) {
					if(c3 || challenge_Sprite_3.enabled) {
						if(c4 || challenge_Sprite_4.enabled) {
							uiController.TopTextTweenIn("Level challenges destroyed!", 0.4f);
							PlayerPrefs.SetInt("Level" + levelNumber + "_allChallengeCompleted", 1);
						}
					}
				}
			}	
		}
		
		// Dots are revealed in the order 1, 3, 2, 4, half a second apart, each with the challenge
		// sound.
		yield return new WaitForSeconds(0.5f); 
		
		if(c1) {
			challenge_Sprite_1.enabled = true;
			challengeSound.Play();
			yield return new WaitForSeconds(0.5f); 
		} 
		
		if(c3) {
			challenge_Sprite_3.enabled = true;
			challengeSound.Play();
			yield return new WaitForSeconds(0.5f); 
		}
		
		if(c2) {
			challenge_Sprite_2.enabled = true;
			challengeSound.Play();
			yield return new WaitForSeconds(0.5f); 
		}
		
		if(c4) {
			challenge_Sprite_4.enabled = true;
			challengeSound.Play();
			yield return new WaitForSeconds(0.5f); 
		} 
		
		//refresh the displayed info if all challenges are completed
		if(challenge_Sprite_1.enabled && challenge_Sprite_2.enabled && challenge_Sprite_3.enabled && challenge_Sprite_4.enabled) {
			// Uses currentDifficulty as it stands when the reveals finish; the last
			// UnlockedDifficulty call in EndOfLevelSequence resets it from the stored tier.
			UpdateDisplayedInfo(currentDifficulty);
			AnimateDifficultyHighlight();
		}
	}
	
	/// <summary>
	/// Lights each dot whose flag equals 1. The completion key has no tier suffix and is shared by
	/// all tiers, while the other three use currentDifficulty, so switching tiers changes dots 2 to
	/// 4 only.
	/// </summary>
	private void UpdateFinishedSprites () {
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted") == 1){
			challenge_Sprite_1.enabled = true;
		} else {
			challenge_Sprite_1.enabled = false;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + currentDifficulty) == 1){
			challenge_Sprite_2.enabled = true;
		} else {
			challenge_Sprite_2.enabled = false;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + currentDifficulty) == 1){
			challenge_Sprite_3.enabled = true;
		} else {
			challenge_Sprite_3.enabled = false;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + currentDifficulty) == 1){
			challenge_Sprite_4.enabled = true;
		} else {
			challenge_Sprite_4.enabled = false;
		}
		
	}
	
	public void SetHighScore () {
		// A missing key reads as 0, showing "HIGH SCORE: 0".
		highScoreLabel.text = "HIGH SCORE: " + PlayerPrefs.GetInt("Level" + levelNumber + "_highScore").ToString();
	}

	/// <summary>
	/// Enabling the button's TweenScale lets it animate; disabling it stops the tween where it is.
	/// </summary>
	private void HighlightHighScoreButton () {
		highScoreButtonTween.enabled = true;
	}

	private void DisableHighScoreButtonHighlight () {
		highScoreButtonTween.enabled = false;
	}
	
	public void CalculateCurrentValues () {
	}
	
	public void EndOfLevelSequence () {

		// Read before SaveHighScore, so this is the previous record that this run is compared
		// against.
		currentHighScore = PlayerPrefs.GetInt("Level" + levelNumber + "_highScore");

		// Sets both tier fields, so the snapshot keys below and UpdateFinishedSprites refer to the
		// same tier.
		UnlockedDifficulty();

		scoreController.SaveHighScore();

		bool advancedOptionsEnabled = false;

		if(PlayerPrefs.GetInt("glitchModeEnabled") == 1 || PlayerPrefs.GetInt("advancedGrindsEnabled") == 1){
			advancedOptionsEnabled = true;
		}

		if(scoreController.GetLevelScore() > currentHighScore && !advancedOptionsEnabled){
			HighlightHighScoreButton();
			//animate the high score thingy
		}	
		
		// Snapshot taken before EndOfLevel. Comparing it with the values read afterwards shows
		// which challenges this run changed; for example, trickScore going from 0 to 1 makes
		// trickScore true.
		int oldCompletion = PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted");
        int oldScore = PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + unlockedDifficulty);
        int oldTrickScore = PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + unlockedDifficulty);
        int oldTrick = PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + unlockedDifficulty);

        // The dots are drawn from the old state here, so UpdateProgress can light the new ones one
        // at a time.
        UpdateFinishedSprites();

		challengeController.EndOfLevel();        
        
        int newCompletion = PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted");
        int newScore = PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + unlockedDifficulty);
        int newTrickScore = PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + unlockedDifficulty);
        int newTrick = PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + unlockedDifficulty);

        bool completion = false;
        bool score = false;		
        bool trickScore = false;
        bool trick = false;

        // Any change counts; the values are compared with each other, not checked against 1.
        if(oldCompletion != newCompletion){
            completion = true;
        }
        
        if(oldScore != newScore){
            score = true;
        }

        if(oldTrickScore != newTrickScore){
            trickScore = true;
        }
               
        if(oldTrick != newTrick){
            trick = true;
        }
		
		StartCoroutine(UpdateProgress(completion, score, trickScore, trick));
		// UpdateScore is started by name, while UpdateProgress is started from an enumerator.
		StartCoroutine("UpdateScore");
		// Re-reads the stored tier now that EndOfLevel has run.
		UnlockedDifficulty();
	}


	/// <summary>
	/// Waits one frame before updating the slider and highlight.
	/// </summary>
	private IEnumerator delayBeforeTweening() {
		yield return null;
		SetProgressSlider();
		AnimateDifficultyHighlight();
	}
	
	/// <summary>
	/// Same as UpdateAndAnimateDisplayedInfo except that the highlight stays where it is.
	/// </summary>
	private void UpdateDisplayedInfo (int diff) { 
		currentDifficulty = diff; //assumes it is all unlocked.. as I'm not sure where/when we track that yet
		SetPanelText();
		UpdateFinishedSprites();
	}

	/// <summary>
	/// Switches the shown tier: relabels the panel, relights the dots for that tier, and slides the
	/// highlight with a sound if it moved.
	/// </summary>
	public void UpdateAndAnimateDisplayedInfo (int diff) { 
		currentDifficulty = diff; //assumes it is all unlocked.. as I'm not sure where/when we track that yet
		SetPanelText();
		UpdateFinishedSprites();
		AnimateDifficultyHighlight();
	}

	public void ResetDisplayedInfo () { // will only get run once (is designed to be called when swipping left/right and restoring opacty and clearing coroutines)
		DisableHighScoreButtonHighlight();
		// Stopping every coroutine halts any count-up, reveal or slider animation midway; the
		// following calls rebuild texts, dots, highlight, tweens and high score from PlayerPrefs,
		// and the score label ends hidden and empty.
		StopAllCoroutines();

		UnlockedDifficulty();
		SetPanelText();
		TweenAlpha.Begin (levelNameLabel.gameObject, 0.2f, 1f);
		levelNameLabel.text = levelData.levelName;
		levelScoreLabel.text = levelData.levelName;

		UpdateFinishedSprites();
		MoveDifficultyHighlight();
		ResetSpriteTweens();
		SetHighScore();
		levelNameLabel.alpha = 1f;
		levelScoreLabel.alpha = 0f;
		levelScoreLabel.text = string.Empty;
		
	}
	
	/// <summary>
	/// Ten flags fill the bar at one tenth each: the shared completion flag plus three per tier,
	/// counted for every tier whatever currentDifficulty is. For example, completion plus all three
	/// easy challenges gives 4 and animates to 0.4.
	/// </summary>
	private void SetProgressSlider () {
		
		int numCompleted = 0; //10 is a full bar
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted") == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 1) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 1) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 1) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 2) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 2) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 2) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 3) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 3) == 1){
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 3) == 1){
			numCompleted++;
		}
		
		// Zero snaps the bar to empty, because AnimateSlider only ever raises the value.
		if(numCompleted == 0){
			progressSlider.value = 0;
		} else {
			StartCoroutine("AnimateSlider", (numCompleted/10f));
		}
	}
	
	/// <summary>
	/// Steps from 0 toward target by 0.02 × timeMult per frame, which is 0.02 at 60 fps, so a full
	/// bar takes about 50 frames. It writes only values above the starting value, so the bar never
	/// moves back: with a start of 0.5 and a target of 0.3, nothing changes.
	/// </summary>
	IEnumerator AnimateSlider (float target) {
		float timeMult = 60.0f * Time.deltaTime;
		float previousprogress = progressSlider.value;
		
		for(float i = 0.0f; i <= target; i += 0.02f * timeMult){
			if(i > previousprogress){
				progressSlider.value = i;
			}
			yield return null;
		}
		
		// The stepped loop stops short of the target, so the exact value is set here.
		if(target > previousprogress){
			progressSlider.value = target;
		}
		
	}
	
	//sets the current unlocked difficulties
	//this also translates it into 1 for easy, 2 for medium and 3 for hard 
	private void UnlockedDifficulty () {
		// A missing key reads 0 and is treated as easy. Only currentDifficulty is clamped to 3, so
		// a stored 4 gives unlockedDifficulty 4 and currentDifficulty 3.
		unlockedDifficulty = PlayerPrefs.GetInt("Level" + levelNumber + "_difficulty");

		if(unlockedDifficulty == 0){
			unlockedDifficulty = 1;
		}

		currentDifficulty = unlockedDifficulty;

		if (currentDifficulty >= 3){
			currentDifficulty = 3;	
		}
	}
	//sets the text based on the currently visible difficulty panel
	private void SetPanelText () {
		// A tier's texts appear only when it is unlocked, and tier 1 always is. A tier above the
		// unlocked one, e.g. showing 3 with 2 unlocked, falls through to "Locked!".
		if(currentDifficulty == 1){
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Score " + levelData.levelScore1 + " points";
			challenge3Label.text = "Do a " + levelData.trickScore1 + " point trick";
			// An uppercase A, E, I, O or U as the first letter picks "an", so "Ollie" gives "Do an
			// ollie". The [0] index needs a non-empty name.
			string firstLetter = levelData.targetTrickName1[0].ToString();
			if(firstLetter == "A" || firstLetter == "E" || firstLetter == "I" || firstLetter == "O" || firstLetter == "U"){
				challenge4Label.text = "Do an " + levelData.targetTrickName1.ToLower();
			} else {
				challenge4Label.text = "Do a " + levelData.targetTrickName1.ToLower();
			}
		} else if(currentDifficulty == 2 && unlockedDifficulty >= 2){
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Score " + levelData.levelScore2 + " points";
			challenge3Label.text = "Do a " + levelData.trickScore2 + " point trick";
			string firstLetter = levelData.targetTrickName2[0].ToString();
			if(firstLetter == "A" || firstLetter == "E" || firstLetter == "I" || firstLetter == "O" || firstLetter == "U"){
				challenge4Label.text = "Do an " + levelData.targetTrickName2.ToLower();
			} else {
				challenge4Label.text = "Do a " + levelData.targetTrickName2.ToLower();
			}
		} else if(unlockedDifficulty >= 3) {
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Score " + levelData.levelScore3 + " points";
			challenge3Label.text = "Do a " + levelData.trickScore3 + " point trick";
			string firstLetter = levelData.targetTrickName3[0].ToString();
			if(firstLetter == "A" || firstLetter == "E" || firstLetter == "I" || firstLetter == "O" || firstLetter == "U"){
				challenge4Label.text = "Do an " + levelData.targetTrickName3.ToLower();
			} else {
				challenge4Label.text = "Do a " + levelData.targetTrickName3.ToLower();
			}
		} else {
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Locked!";
			challenge3Label.text = "Locked!";
			challenge4Label.text = "Locked!";
		}

	}

	/// <summary>
	/// Snaps the highlight without animation and records its position for
	/// AnimateDifficultyHighlight.
	/// </summary>
	private void MoveDifficultyHighlight () {
		if(currentDifficulty == 1){
			difficultyHighlightPosition = 1;
			difficultyHighlight.transform.position = highlightEasy.transform.position;
		} 
		if (currentDifficulty == 2){
			difficultyHighlightPosition = 2;
			difficultyHighlight.transform.position = highlightMedium.transform.position;
		} else if (currentDifficulty >= 3) {
			difficultyHighlightPosition = 3;
			difficultyHighlight.transform.position = highlightHard.transform.position;
		}
	}

	/// <summary>
	/// Tweens from the current transform to the target marker with ease-in, taking 0.35 s for easy
	/// or medium and 0.7 s for hard; nothing happens if the highlight is already there.
	/// </summary>
	private void AnimateDifficultyHighlight () { 
		if(currentDifficulty == 1 && difficultyHighlightPosition != 1){
			difficultySwipe.Play();
			difficultyHighlightPosition = 1;
			TweenTransform animTween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightEasy.transform);
			animTween.method = UITweener.Method.EaseIn;
		} 
		if (currentDifficulty == 2 && difficultyHighlightPosition != 2){
			difficultySwipe.Play();
			difficultyHighlightPosition = 2;
			TweenTransform animTween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightMedium.transform);
			animTween.method = UITweener.Method.EaseIn;
		} else if (currentDifficulty >= 3 && difficultyHighlightPosition != 3) {
			difficultySwipe.Play();
			difficultyHighlightPosition = 3;
			TweenTransform animTween = TweenTransform.Begin(difficultyHighlight, 0.7f, difficultyHighlight.transform, highlightHard.transform);
			animTween.method = UITweener.Method.EaseIn;
		}
	}

	void OnDrag() {
		// Clearing the click notification keeps a drag on the panel, such as a swipe, from also
		// arriving as OnClick.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
	}

	void OnClick () {
		// Time.timeScale is global and survives scene loads, so the pause is undone before the
		// loading scene starts; that scene gets the level from levelToLoad.
		Time.timeScale = 1;
		GameManager.Instance.isPaused = false;

		GameManager.Instance.levelToLoad = levelNumber;
		Application.LoadLevel("Loading Scene");
	}

	public void HighScoreClicked () {
		Debug.Log("LEADERBOARD ID: " + levelData.leaderBoardID);
		// When signed in, shows the level's all-time leaderboard; otherwise shows a message and
		// starts sign-in.
		if(PlayGameServices.isSignedIn()){
        	PlayGameServices.showLeaderboard(levelData.leaderBoardID, GPGLeaderboardTimeScope.GPGLeaderboardTimeScopeAllTime);
		} else {
        	uiController.PauseMenuMessage("Enable Play Services to check out the leaderboards!");
        	PlayGameServices.authenticate();
		} 
	}
}
