/*
 * Fills one level-details panel from a level's challenge data and its saved PlayerPrefs progress.
 * UpdateDisplayedLevel loads the level, works out the unlocked difficulty, writes the challenge
 * texts, high score and tick sprites, snaps the difficulty highlight into place and, after a short
 * delay, animates the progress bar. UpdateDisplayedInfo, called by the difficulty buttons,
 * rewrites only the parts that depend on difficulty and slides the highlight. Progress keys are
 * built as "Level" + level id + a suffix, with the difficulty number appended for per-difficulty
 * challenges. Clicking the panel starts the level, and clicking the high score opens a
 * leaderboard.
 */
using UnityEngine;
using System.Collections;

public class levelDetailsController : MonoBehaviour
{
	LevelChallenge levelData;
	/// <summary>
	/// Difficulty whose challenges are shown, 1 to 3. It is reset to the unlocked difficulty
	/// whenever a new level is displayed.
	/// </summary>
	int currentDifficulty=1;
	/// <summary>
	/// Highest difficulty the player may view for this level. SetPanelText shows "Locked!" for
	/// anything above it.
	/// </summary>
	int unlockedDifficulty = 1;
	/// <summary>
	/// Level id used both to fetch challenge data and to build every PlayerPrefs key. It stays
	/// empty until UpdateDisplayedLevel runs.
	/// </summary>
	string levelNumber = string.Empty;
	
	public AudioSource diffSwipe;
	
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
	
	UISprite challenge_Sprite_1; // level complete
	UISprite challenge_Sprite_2; // score
	UISprite challenge_Sprite_3; // trick score
	UISprite challenge_Sprite_4; // trick
	
	UISlider progressSlider;
	
	TopMessageController topMessageController;
	
	/// <summary>
	/// Finds every label, sprite and highlight marker by its child path, so the panel's hierarchy
	/// must keep these exact names.
	/// </summary>
	void Start ()
	{
		highScoreLabel = 		gameObject.transform.Find("1. High Score").GetComponent<UILabel>();
		levelNameLabel = 		gameObject.transform.Find("2. Level Title").GetComponent<UILabel>();
		
		difficultyHighlight = 	gameObject.transform.Find("3d. Difficulty Highlight").gameObject;
		highlightEasy = 		gameObject.transform.Find("3d. Easy_Position").gameObject;
		highlightMedium = 		gameObject.transform.Find("3d. Medium_Position").gameObject;
		highlightHard = 		gameObject.transform.Find("3d. Hard_Position").gameObject;
		
		challenge1Label = 		gameObject.transform.Find("5. Challenge1").GetComponent<UILabel>();
		challenge2Label = 		gameObject.transform.Find("6. Challenge2").GetComponent<UILabel>();
		challenge3Label = 		gameObject.transform.Find("7. Challenge3").GetComponent<UILabel>();
		challenge4Label = 		gameObject.transform.Find("8. Challenge4").GetComponent<UILabel>();
		
		challenge_Sprite_1 = 	gameObject.transform.Find("5. Challenge1/Challenge_Sprite_1/Challenge_Sprite_1_dot").GetComponent<UISprite>();
		challenge_Sprite_2 = 	gameObject.transform.Find("6. Challenge2/Challenge_Sprite_2/Challenge_Sprite_2_dot").GetComponent<UISprite>();
		challenge_Sprite_3 = 	gameObject.transform.Find("7. Challenge3/Challenge_Sprite_3/Challenge_Sprite_3_dot").GetComponent<UISprite>();
		challenge_Sprite_4 = 	gameObject.transform.Find("8. Challenge4/Challenge_Sprite_4/Challenge_Sprite_4_dot").GetComponent<UISprite>();
		
		progressSlider = 		gameObject.transform.Find("4. Progress Bar").GetComponent<UISlider>();

		
		topMessageController = GameObject.Find("Top Message Panel").GetComponent<TopMessageController>();
	}
	
	//trigger this from the level list instead
	public void UpdateDisplayedLevel(string levelNum)
	{
		levelData = GameManager.Instance.ReturnChallengesForLevel(levelNum);
		levelNumber = levelNum;
		
		// Must run first, because it sets unlockedDifficulty and currentDifficulty, which
		// SetPanelText and UpdateFinishedSprites then read.
		UnlockedDifficulty();
		SetPanelText();
		SetHighScore();
		UpdateFinishedSprites();
		
		// Places the highlight at once, with no tween or swipe sound. Difficulty button clicks use
		// AnimateDifficultyHighlight instead.
		MoveDifficultyHighlight();
		// The progress bar starts filling 0.2 seconds later, through delayBeforeTweening.
		StartCoroutine("delayBeforeTweening");
	}
	
	IEnumerator delayBeforeTweening()
	{
		yield return new WaitForSeconds(0.2f);
		SetProgressSlider();
	}
	
	/// <summary>
	/// Called by the difficulty buttons with 1, 2 or 3. Unlike UpdateDisplayedLevel, it leaves the
	/// high score, the unlocked difficulty and the progress bar untouched.
	/// </summary>
	public void UpdateDisplayedInfo(int diff)
	{
		currentDifficulty=diff;
		SetPanelText();
		UpdateFinishedSprites();
		AnimateDifficultyHighlight();
	}
	
	void SetProgressSlider()
	{
		// Counts a level's ten challenges: the level-complete flag, which has no difficulty
		// suffix, plus score, trick score and target trick for each of difficulties 1 to 3. A
		// stored 1 means done, so 4 done gives a target of 0.4.
		int numCompleted = 0;
		
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelCompleted")==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelScore"+1)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_trickScore"+1)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_targetTrick"+1)==1)
		{
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelScore"+2)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_trickScore"+2)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_targetTrick"+2)==1)
		{
			numCompleted++;
		}
		
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelScore"+3)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_trickScore"+3)==1)
		{
			numCompleted++;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_targetTrick"+3)==1)
		{
			numCompleted++;
		}
		
		// Stops any fill still running from an earlier selection so that two coroutines never
		// write the slider at once. This works because AnimateSlider is always started by its
		// string name.
		StopCoroutine("AnimateSlider");
		if(numCompleted==0)
		{
			// With nothing done, the bar is emptied at once instead of animated.
			progressSlider.value = 0f;
		} else 
		{
			StartCoroutine("AnimateSlider", numCompleted/10.0f);
		}
		
	}
	
	IEnumerator AnimateSlider(float target)
	{
		// The frame-time scale is taken once, at the start. At 60 frames per second it is 1, so
		// each frame adds 0.02 and a 0.4 target takes about 20 frames.
		float timeMult = 60f*Time.deltaTime;
		float i = 0;
		while(i<=target)
		{
			progressSlider.value = i;
			yield return null;
			i+= (2.0f/100f)*timeMult;
		}
	
		// The loop ends on the first step past the target, so the exact target is written here.
		progressSlider.value = target;
	}
	
	void UnlockedDifficulty()
	{
		//trigger this buy updating or clicking
		unlockedDifficulty = PlayerPrefs.GetInt("Level"+levelNumber+"_difficulty");
		
		// A missing key reads as 0, so a level with no saved difficulty has only difficulty 1
		// unlocked.
		if(unlockedDifficulty == 0)
		{
			unlockedDifficulty= 1;
		}
		// A stored 99 is treated as all three difficulties unlocked.
		if(unlockedDifficulty == 99 )
		{
			unlockedDifficulty=3;
		}

		// Each newly shown level opens on its highest unlocked difficulty.
		currentDifficulty = unlockedDifficulty;
	}
	
	void UpdateFinishedSprites()
	{
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelCompleted")==1)
		{
			challenge_Sprite_1.enabled = true;
		} else 
		{
			challenge_Sprite_1.enabled = false;
		}
		// Challenges 2 to 4 show the tick for the selected difficulty only, while challenge 1 is
		// shared by all difficulties.
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_levelScore"+currentDifficulty)==1)
		{
			challenge_Sprite_2.enabled = true;
		} else 
		{
			challenge_Sprite_2.enabled = false;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_trickScore"+currentDifficulty)==1)
		{
			challenge_Sprite_3.enabled = true;
		} else 
		{
			challenge_Sprite_3.enabled = false;
		}
		if(PlayerPrefs.GetInt("Level"+levelNumber+"_targetTrick"+currentDifficulty)==1)
		{
			challenge_Sprite_4.enabled = true;
		} else 
		{
			challenge_Sprite_4.enabled = false;
		}
	}
	
	void SetHighScore()
	{
		// Shows 0 when no high score has been saved.
		highScoreLabel.text="HIGH SCORE: "+PlayerPrefs.GetInt("Level" + levelNumber + "_highScore").ToString();
	}
	
	void SetPanelText()
	{
		levelNameLabel.text = levelData.levelName;
		
		// Difficulty 1 is always shown, and 2 and 3 only once unlocked. Otherwise the last branch
		// shows "Locked!" for the three per-difficulty challenges; for example, currentDifficulty
		// 3 with unlockedDifficulty 2 ends up locked.
		if(currentDifficulty ==1)
		{
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Score "+levelData.levelScore1+" points";
			challenge3Label.text = "Do a "+levelData.trickScore1+" point trick";
		
			// The stored first character picks the article: "an" before an uppercase A, E, I, O or
			// U, and "a" otherwise. The name itself is shown in lowercase, so a name starting with
			// "E" gives "Do an e…".
			string firstLetter = levelData.targetTrickName1[0].ToString();
			
			if(firstLetter=="A" || firstLetter=="E" || firstLetter=="I" || firstLetter=="O" || firstLetter=="U")
			{
				challenge4Label.text = "Do an "+levelData.targetTrickName1.ToLower();
			} else 
			{
				challenge4Label.text = "Do a "+levelData.targetTrickName1.ToLower();
			}
			
			
		} else if ( currentDifficulty==2 && unlockedDifficulty >=2)
		{
			challenge1Label.text = "Level complete";
			challenge2Label.text = "score "+levelData.levelScore2+" points";
			challenge3Label.text = "Do a "+levelData.trickScore2+" point trick";
		
			string firstLetter = levelData.targetTrickName2[0].ToString();
			
			if(firstLetter=="A" || firstLetter=="E" || firstLetter=="I" || firstLetter=="O" || firstLetter=="U")
			{
				challenge4Label.text = "Do an "+levelData.targetTrickName2.ToLower();
			} else 
			{
				challenge4Label.text = "Do a "+levelData.targetTrickName2.ToLower();
			}
		} else if (currentDifficulty == 3 && unlockedDifficulty >=3)
		{
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Score "+levelData.levelScore3+" points";
			challenge3Label.text = "Do a "+levelData.trickScore3+" point trick";
			
			string firstLetter = levelData.targetTrickName3[0].ToString();
			
			if(firstLetter=="A" || firstLetter=="E" || firstLetter=="I" || firstLetter=="O" || firstLetter=="U")
			{
				challenge4Label.text = "Do an "+levelData.targetTrickName3.ToLower();
			} else 
			{
				challenge4Label.text = "Do a "+levelData.targetTrickName3.ToLower();
			}
		} else 
		{
			challenge1Label.text = "Level complete";
			challenge2Label.text = "Locked!";
			challenge3Label.text = "Locked!";
			challenge4Label.text = "Locked!";
		}
		
	}
	
	void MoveDifficultyHighlight()
	{
		// Only moves the highlight into position. Values of 3 and above share the hard position.
		if(currentDifficulty == 1)
		{
			difficultyHighlight.transform.position = highlightEasy.transform.position;
		} 
		if(currentDifficulty == 2)
		{
			difficultyHighlight.transform.position = highlightMedium.transform.position;
		} else if (currentDifficulty >= 3)
		{
			difficultyHighlight.transform.position = highlightHard.transform.position;
		}
		
	}
	
	void AnimateDifficultyHighlight()
	{
		// The swipe sound plays on every difficulty click, even when that difficulty is already
		// selected.
		diffSwipe.Play();
		if(currentDifficulty == 1)
		{
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightEasy.transform);
			tween.method = UITweener.Method.EaseIn;
		} 
		if(currentDifficulty == 2)
		{
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.35f, difficultyHighlight.transform, highlightMedium.transform);
			tween.method = UITweener.Method.EaseIn;
		} else if (currentDifficulty >= 3)
		{
			// The hard tween takes 0.7 seconds, twice the 0.35 used for easy and medium.
			TweenTransform tween = TweenTransform.Begin(difficultyHighlight, 0.7f, difficultyHighlight.transform, highlightHard.transform);
			tween.method = UITweener.Method.EaseIn;
		}
	}
	
	void OnClick()
	{
		// Records the chosen level's file name, id and challenge data in GameManager, then loads
		// the scene named "Loading Scene".
		GameManager.Instance.lastPlayedLevel = levelData.levelFileName;
		MusicManager.Instance.StopMenuMusic();
        GameManager.Instance.PreviousScene = Application.loadedLevelName;
        GameManager.Instance.levelToLoad = levelData.levelFileName;
 		GameManager.Instance.levelIdentifier = levelNumber;
		GameManager.Instance.currentLevelChallenges = levelData; 
				
		Application.LoadLevel("Loading Scene");
	}
	
	public void HighScoreClicked()
	{
		Debug.Log("LEADERBOARD ID: "+levelData.leaderBoardID);
		
		// When signed in, this opens the level's all-time leaderboard. Otherwise it shows the top
		// message and starts sign-in, and this click does not open the leaderboard.
		if(PlayGameServices.isSignedIn())
		{
			PlayGameServices.showLeaderboard(levelData.leaderBoardID, GPGLeaderboardTimeScope.AllTime);
		} else {
			topMessageController.ScoreClicked();
			PlayGameServices.authenticate();
		}
	}
	
}
