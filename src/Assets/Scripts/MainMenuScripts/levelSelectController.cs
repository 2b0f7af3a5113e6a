/*
 * Drives one level-select card. It reads the level's challenge data from GameManager and the saved
 * progress from PlayerPrefs keys built from levelNumber. From these it fills the labels, checkmark
 * sprites, difficulty stars, the progress bar and a highlight that slides to the chosen
 * difficulty. It also saves and restores the scroll position of the shared "Level select panels"
 * object through GameManager, so coming back shows the same place. A click hands the level to
 * GameManager and opens the Loading Scene.
 */
using UnityEngine;
using System.Collections;

public class levelSelectController : MonoBehaviour {
	
	/// <summary>
	/// Every PlayerPrefs key is "Level" + levelNumber + suffix, so "3" reads keys such as
	/// "Level3_highScore". The same string is passed to ReturnChallengesForLevel.
	/// </summary>
	public string levelNumber = "none";
	
	LevelChallenge levelData;
	
	/// <summary>
	/// The difficulty tab now shown (1 to 3). It starts at the highest unlocked one.
	/// </summary>
	int currentDifficulty = 1;
	/// <summary>
	/// The highest difficulty whose challenges may be shown. Higher tabs display LOCKED.
	/// </summary>
	int unlockedDifficulty = 1;
	
	UIPanel containerPanel;
	SpringPanel springpanel;	
	
	UILabel levelNameLabel;
	UILabel challenge1Label;
	UILabel challenge2Label;
	UILabel challenge3Label;
	UILabel challenge4Label;
	UILabel highScoreLabel;
	
	GameObject difficultyHighlight;
	GameObject highlightEasy;
	GameObject highlightMedium;
	GameObject highlightHard;
	
	UISprite challenge_Sprite_1;
	UISprite challenge_Sprite_2;
	UISprite challenge_Sprite_3;
	UISprite challenge_Sprite_4;
	
	UISprite star1;
	UISprite star2;
    UISprite star3;
    UISprite star4;
    UISprite star5;
	
	UISlider progressSlider;
	
	
	void Awake()
	{
		springpanel = GameObject.Find("Level select panels").GetComponent<SpringPanel>();
		containerPanel = GameObject.Find("Level select panels").GetComponent<UIPanel>();
		
		// A non-zero x counts as a saved position. menuButtonDriver zeroes it when backing out of
		// a level, which makes this card record the panel's current placement and a default spring
		// target instead.
		if(GameManager.Instance.panelPosition.x != 0)
		{
			containerPanel.clipOffset = GameManager.Instance.clippingPanelPosition;
			
			containerPanel.transform.localPosition = GameManager.Instance.panelPosition;
		}
		else
		{
			GameManager.Instance.panelPosition = containerPanel.transform.localPosition;
			GameManager.Instance.clippingPanelPosition = containerPanel.clipOffset;
			
			GameManager.Instance.springPanelPosition = new Vector3(0, -25, 0);
		}	
	}
	
	// Use this for initialization
	void Start () {
		
		// Start runs after every Awake in the scene, so this is either the restored target or the
		// (0, -25, 0) default.
		springpanel.target = GameManager.Instance.springPanelPosition;
		
		highScoreLabel = transform.Find("1. High Score").GetComponent<UILabel>();
		levelNameLabel = transform.Find("2. Level Title").GetComponent<UILabel>();
		
		difficultyHighlight = gameObject.transform.Find("3d. Difficulty Highlight").gameObject;
		highlightEasy = transform.Find("3d. Easy_Position").gameObject;
		highlightMedium = transform.Find("3d. Medium_Position").gameObject;
		highlightHard = transform.Find("3d. Hard_Position").gameObject;
		
		
		challenge1Label = transform.Find("5. Challenge1").GetComponent<UILabel>();
		challenge2Label= transform.Find("6. Challenge2").GetComponent<UILabel>();
		challenge3Label= transform.Find("7. Challenge3").GetComponent<UILabel>();
		challenge4Label= transform.Find("8. Challenge4").GetComponent<UILabel>();
		
		challenge_Sprite_1 = transform.Find("5. Challenge1/Challenge_Sprite_1/Challenge_Sprite_1_dot").GetComponent<UISprite>();
		challenge_Sprite_2 = transform.Find("6. Challenge2/Challenge_Sprite_2/Challenge_Sprite_2_dot").GetComponent<UISprite>();
		challenge_Sprite_3 = transform.Find("7. Challenge3/Challenge_Sprite_3/Challenge_Sprite_3_dot").GetComponent<UISprite>();
		challenge_Sprite_4 = transform.Find("8. Challenge4/Challenge_Sprite_4/Challenge_Sprite_4_dot").GetComponent<UISprite>();
		
		star1 = transform.Find("1a. Difficulty/Star 1").GetComponent<UISprite>();
		star2 = transform.Find("1a. Difficulty/Star 2").GetComponent<UISprite>();
        star3 = transform.Find("1a. Difficulty/Star 3").GetComponent<UISprite>();
        star4 = transform.Find("1a. Difficulty/Star 4").GetComponent<UISprite>();
        star5 = transform.Find("1a. Difficulty/Star 5").GetComponent<UISprite>();
				
		progressSlider = transform.Find("4. Progress Bar").GetComponent<UISlider>();
		
		// Fetched before the calls below, because SetPanelText and UpdateDifficultyStars read it.
		levelData = GameManager.Instance.ReturnChallengesForLevel(levelNumber);
		
		// Must run before SetPanelText and UpdateFinishedSprites, because it sets
		// currentDifficulty and unlockedDifficulty, which both of them read.
		UnlockedDifficulty();
		SetPanelText();		
		SetHighScore();
		
		UpdateFinishedSprites();
		
		UpdateDifficultyStars();
		
		StartCoroutine("delayBeforeTweening");
	}
	
	/// <summary>
	/// Fills the first N stars for a levelDifficulty N from 1 to 5. It never empties a star, and
	/// any other value leaves all five as they are.
	/// </summary>
	void UpdateDifficultyStars()
	{
		if(levelData.levelDifficulty == 1)
		{
			star1.spriteName = "star_filled";
		}
		else if (levelData.levelDifficulty == 2)
		{
			star1.spriteName = "star_filled";
			star2.spriteName = "star_filled";
		}
		else if (levelData.levelDifficulty == 3)
		{
			star1.spriteName = "star_filled";
			star2.spriteName = "star_filled";
			star3.spriteName = "star_filled";
		}
		else if (levelData.levelDifficulty == 4)
		{
			star1.spriteName = "star_filled";
			star2.spriteName = "star_filled";
			star3.spriteName = "star_filled";
			star4.spriteName = "star_filled";
		}
		else if (levelData.levelDifficulty == 5)
		{
			star1.spriteName = "star_filled";
			star2.spriteName = "star_filled";
			star3.spriteName = "star_filled";
			star4.spriteName = "star_filled";
			star5.spriteName = "star_filled";
		}
	}
	
	/// <summary>
	/// The progress bar and the highlight tween start 0.2 s after Start.
	/// </summary>
	IEnumerator delayBeforeTweening()
	{
		yield return new WaitForSeconds(0.2f);
		SetProgressSlider();
		AnimateDifficultyHighlight();
	}
	
	/// <summary>
	/// Switches the displayed difficulty without checking the unlock. SetPanelText shows LOCKED
	/// text for tabs above unlockedDifficulty, and the slider and stars stay put because they do
	/// not depend on the tab.
	/// </summary>
	public void UpdateDisplayedInfo(int diff)
	{
		currentDifficulty = diff;
		
		SetPanelText();
		UpdateFinishedSprites();
		
		AnimateDifficultyHighlight();
	}
	
	void SetProgressSlider()
	{
		// Counts ten saved flags: level completion plus three challenge kinds for each of three
		// difficulties, each stored as 1 once done. For example, completion, levelScore1 and
		// trickScore1 give 3, so the target is 0.3.
		int numCompleted = 0;		
		
				
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted") == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 1) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 1) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 1) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 2) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 2) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 2) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + 3) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + 3) == 1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + 3) == 1)
		{
			numCompleted++;
		}				
		
				
		// With nothing done the bar is set straight to zero and no coroutine is started.
		if(numCompleted == 0)
		{
			progressSlider.value = 0.0f;
		}
		else
		{
			StartCoroutine("AnimateSlider", (numCompleted / 10.0f));
		}		
	}
	
	/// <summary>
	/// Raises the bar from 0 by 0.02 per frame and stops once the next step would pass the target.
	/// A target of 0.3 takes about 15 frames.
	/// </summary>
	IEnumerator AnimateSlider(float target)
	{
		float i = 0.0f;		
		while(i <= target)
		{
			progressSlider.value = i;
			
			yield return null;
			
			i = i + 0.02f;
		}	
	}
	
	void UnlockedDifficulty()
	{
		// A missing key reads as 0 and becomes 1, so difficulty 1 is always open. A stored 99 is
		// shown as 3.
		unlockedDifficulty = PlayerPrefs.GetInt("Level" + levelNumber + "_difficulty");
		
		if(unlockedDifficulty == 0)
		{
			unlockedDifficulty = 1;
		}
		
		if(unlockedDifficulty == 99)
		{
			unlockedDifficulty = 3;
		}
		
		//set the default selection to the highest unlocked
		currentDifficulty = unlockedDifficulty;
	}
	
	/// <summary>
	/// The first checkmark is level-wide; the other three follow currentDifficulty. Each sprite is
	/// also switched off explicitly, so changing tabs clears marks left from the previous
	/// difficulty.
	/// </summary>
	void UpdateFinishedSprites()
	{
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelCompleted") == 1)
		{
			challenge_Sprite_1.enabled = true;
		}
		else
		{
			challenge_Sprite_1.enabled = false;
		}
		
		// For example, levelNumber "3" on difficulty 2 reads "Level3_levelScore2".
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_levelScore" + currentDifficulty) == 1)
		{
			challenge_Sprite_2.enabled = true;
		}
		else
		{
			challenge_Sprite_2.enabled = false;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_trickScore" + currentDifficulty) == 1)
		{
			challenge_Sprite_3.enabled = true;
		}
		else
		{
			challenge_Sprite_3.enabled = false;
		}
		
		if(PlayerPrefs.GetInt("Level" + levelNumber + "_targetTrick" + currentDifficulty) == 1)
		{
			challenge_Sprite_4.enabled = true;
		}
		else
		{
			challenge_Sprite_4.enabled = false;
		}		
	}
	
	void SetHighScore()
	{
		highScoreLabel.text = "high score: " + PlayerPrefs.GetInt("Level" + levelNumber + "_highScore");
	}
	
	void SetPanelText()
	{		
		levelNameLabel.text = levelData.levelName;
		
		// Difficulty 1 is always described. Tabs 2 and 3 are described only if unlocked, and
		// everything else shows LOCKED, except the completion challenge, whose text never changes.
		if(currentDifficulty == 1)
		{				
			challenge1Label.text = "LEVEL COMPLETE";
			challenge2Label.text = "SCORE " + levelData.levelScore1 + " POINTS";
			challenge3Label.text = "DO A " + levelData.trickScore1 + " POINT TRICK";
			challenge4Label.text = "DO A " + levelData.targetTrickName1;
		}
		else if (currentDifficulty == 2 && unlockedDifficulty >= 2)
		{			
			challenge1Label.text = "LEVEL COMPLETE";
			challenge2Label.text = "SCORE " + levelData.levelScore2 + " POINTS";
			challenge3Label.text = "DO A " + levelData.trickScore2 + " POINT TRICK";
			challenge4Label.text = "DO A " + levelData.targetTrickName2;
		}
		else if (currentDifficulty == 3 && unlockedDifficulty >= 3)
		{			
			challenge1Label.text = "LEVEL COMPLETE";
			challenge2Label.text = "SCORE " + levelData.levelScore3 + " POINTS";
			challenge3Label.text = "DO A " + levelData.trickScore3 + " POINT TRICK";
			challenge4Label.text = "DO A " + levelData.targetTrickName3;
		}
		else
		{			
			challenge1Label.text = "LEVEL COMPLETE";
			challenge2Label.text = "LOCKED";
			challenge3Label.text = "LOCKED";
			challenge4Label.text = "LOCKED";
		}
	}
	
	/// <summary>
	/// Tweens the highlight from where it stands to the anchor object for the tab. Values of 3 and
	/// up go to the hard anchor over 0.7 s instead of 0.35 s, and values below 1 do not move it.
	/// </summary>
	void AnimateDifficultyHighlight()
	{
		
		
		if( currentDifficulty == 1 )
		{
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightEasy.transform);
            tween.method = UITweener.Method.EaseIn;
		}
		
		if( currentDifficulty == 2 )
		{
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightMedium.transform);
			tween.method = UITweener.Method.EaseIn;
		}
		else if (currentDifficulty >= 3)
		{
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.7f, difficultyHighlight.transform, highlightHard.transform);
			tween.method = UITweener.Method.EaseIn;
		}
	}
	
	void OnDrag()
	{
		// Cancels the click for a touch that drags, so scrolling the panel does not also trigger
		// OnClick and start the level.
		UICamera.currentTouch.clickNotification = UICamera.ClickNotification.None;
	}
	
	void OnClick()
	{
		GameManager.Instance.PreviousScene = Application.loadedLevelName;
		// levelLoader in the Loading Scene reads levelToLoad to pick the scene that loads next.
		GameManager.Instance.levelToLoad = levelData.levelFileName;
		GameManager.Instance.currentLevelChallenges = levelData;
		GameManager.Instance.levelIdentifier = levelNumber;
		Application.LoadLevel("Loading Scene");
		
		// Saved so that Awake on the next visit restores the same scroll and spring target.
		GameManager.Instance.panelPosition = containerPanel.transform.localPosition;
		GameManager.Instance.clippingPanelPosition = containerPanel.clipOffset;
		GameManager.Instance.springPanelPosition = springpanel.target;
	}
}
