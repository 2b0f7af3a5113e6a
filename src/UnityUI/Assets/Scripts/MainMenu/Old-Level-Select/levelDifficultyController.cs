/*
 * Runs one world button for a fixed difficulty from 1 to 5 and fills that many stars. If the world
 * is unlocked, it shows the share of completed challenges across that difficulty's levels as a
 * delayed, animated bar and percentage. If the world is locked, it disables clicks and shows how
 * many challenges remain. Progress comes from the same per-level PlayerPrefs keys the level
 * details panel reads. A click stores the difficulty in GameManager and loads the loading scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class levelDifficultyController : MonoBehaviour {

	/// <summary>
	/// Set per button in the inspector. It chooses the level list, the unlock key and the number of
	/// filled stars.
	/// </summary>
	public int difficulty = 1;
	
	UISprite star1;
	UISprite star2;
	UISprite star3;
	UISprite star4;
	UISprite star5;
	
	BoxCollider coll;
	
	UISlider progressSlider;
	UILabel percentCompleteLabel;
	
	List<string> levelNames;
	
	void Start () {
		//get all stars
		star1 = transform.Find("Stars/Star 1").GetComponent<UISprite>();	
		star2 = transform.Find("Stars/Star 2").GetComponent<UISprite>();
		star3 = transform.Find("Stars/Star 3").GetComponent<UISprite>();
		star4 = transform.Find("Stars/Star 4").GetComponent<UISprite>();
		star5 = transform.Find("Stars/Star 5").GetComponent<UISprite>();
		
		progressSlider = transform.Find("Progress Bar").GetComponent<UISlider>();
		percentCompleteLabel = transform.Find("Percent Complete Text").GetComponent<UILabel>();
		
		// Kept so that DisableWorldButton can switch off the collider that receives clicks.
		coll = transform.GetComponent<BoxCollider>();
		
		GetLevels();
		SetupStars();
		
		if(!WorldLocked())
		{
			SetProgressSlider();
		} else
		{
			DisableWorldButton();
		}
		
	}
	
	void GetLevels()
	{
		levelNames = GameManager.Instance.ReturnLevelListForDifficulty(difficulty);
	}
	
	/// <summary>
	/// Difficulty 1, and any value outside 2 to 5, is never locked. Difficulties 2 to 5 stay locked
	/// until their "unlockWorld" key holds 1.
	/// </summary>
	bool WorldLocked()
	{
		bool locked = false;
		
		if(difficulty==2)
		{
			if(PlayerPrefs.GetInt("unlockWorld2")!=1)
			{
				locked = true;
			}
		} else if (difficulty==3 )
		{
			if(PlayerPrefs.GetInt("unlockWorld3")!=1)
			{
				locked = true;
			}
		} else if (difficulty==4 )
		{
			if(PlayerPrefs.GetInt("unlockWorld4")!=1)
			{
				locked = true;
			}
		} else if (difficulty==5 )
		{
			if(PlayerPrefs.GetInt("unlockWorld5")!=1)
			{
				locked = true;
			}
		}
		
		return locked;
	}
	
	void DisableWorldButton()
	{
		// With the collider off, the button receives no clicks, so OnClick cannot open a locked
		// world.
		coll.enabled=false;
			
		//display 'complete X more challenges to unlock'
		
		int challengesLeftToUnlock=0;
		
		if(difficulty==2)
		{
			challengesLeftToUnlock = GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld2");
		} else if(difficulty ==3)
		{
			challengesLeftToUnlock = GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld3");
		} else if (difficulty==4)
		{
			challengesLeftToUnlock = GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld4");
		} else if (difficulty==5)
		{
			challengesLeftToUnlock = GameManager.Instance.NumOfChallengesTilUnlock("unlockWorld5");
		}
		
		percentCompleteLabel.color = new Color(1.0f,0.66666668f, 0);
		
		// Exactly 1 uses the singular word, and 0 or any other count uses the plural.
		if(challengesLeftToUnlock==1)
		{
			percentCompleteLabel.text = challengesLeftToUnlock+" CHALLENGE TO UNLOCK!";
		} else 
		{
			percentCompleteLabel.text = challengesLeftToUnlock+" CHALLENGES TO UNLOCK!";
		}
		
		
	}
	
	/// <summary>
	/// Fills the first N stars for difficulty N. Stars beyond it keep the sprite set in the scene.
	/// </summary>
	void SetupStars()
	{
		if(difficulty==1)
		{
			star1.spriteName = "newStar_filled";
		} else if (difficulty==2)
		{
			star1.spriteName = "newStar_filled";
			star2.spriteName = "newStar_filled";
		} else if (difficulty==3)
		{
			star1.spriteName = "newStar_filled";
			star2.spriteName = "newStar_filled";
			star3.spriteName = "newStar_filled";
		} else if (difficulty==4)
		{
			star1.spriteName = "newStar_filled";
			star2.spriteName = "newStar_filled";
			star3.spriteName = "newStar_filled";
			star4.spriteName = "newStar_filled";
		} else if (difficulty==5)
		{
			star1.spriteName = "newStar_filled";
			star2.spriteName = "newStar_filled";
			star3.spriteName = "newStar_filled";
			star4.spriteName = "newStar_filled";
			star5.spriteName = "newStar_filled";
		}
	}
	
	/// <summary>
	/// Counts ten challenges per level, as in the level details panel, over every level of this
	/// difficulty. For example, 5 levels with 12 done give 12/50 = 0.24, shown as 24%. An empty
	/// list leaves numCompleted at 0, so the division is never reached.
	/// </summary>
	void SetProgressSlider()
	{
		int numCompleted = 0;
		int levelCount = levelNames.Count;
		
		foreach(string name in levelNames)
		{
			if(PlayerPrefs.GetInt("Level"+name+"_levelCompleted")==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_levelScore"+1)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_trickScore"+1)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_targetTrick"+1)==1)
			{
				numCompleted++;
			}
			
			if(PlayerPrefs.GetInt("Level"+name+"_levelScore"+2)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_trickScore"+2)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_targetTrick"+2)==1)
			{
				numCompleted++;
			}
			
			if(PlayerPrefs.GetInt("Level"+name+"_levelScore"+3)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_trickScore"+3)==1)
			{
				numCompleted++;
			}
			if(PlayerPrefs.GetInt("Level"+name+"_targetTrick"+3)==1)
			{
				numCompleted++;
			}
		}
		
		if(numCompleted==0)
		{
			progressSlider.value = 0f;
		} else 
		{
			StartCoroutine("AnimateSlider", numCompleted/(levelCount*10.0f));
			StartCoroutine("AnimatePercentComplete", numCompleted/(levelCount*10.0f));
		}
		
	}
	
	IEnumerator AnimateSlider(float target)
	{
		// The frame-time scale is read once, before the wait. Each frame adds target divided by
		// 60/timeMult, so at 60 frames per second the bar takes about 60 frames whatever the
		// target.
		float timeMult = 60f*Time.deltaTime;
		
		yield return new WaitForSeconds(0.7f);
		
		float i = 0;
		while(i<=target)
		{
			progressSlider.value = i;
			yield return null;
			i+= target/(60/timeMult);
		}
	
		progressSlider.value = target;
	}
	
	IEnumerator AnimatePercentComplete(float target)
	{
		float timeMult = 60f*Time.deltaTime;
		
		float percentComplete=0;
		
		// Waits 0.1 seconds longer than the slider, so the text starts counting just after the
		// bar.
		yield return new WaitForSeconds(0.8f);
		
		float i = 0;
		while(i<=target)
		{
			percentComplete = i*100;
			
			// The int cast truncates, so 0.245 shows as 24%.
			percentCompleteLabel.text = (int)percentComplete+"% COMPLETE";
			yield return null;
			i+= target/(60/timeMult);
		}
		
		// Written explicitly because the loop ends on the first step past the target.
		percentCompleteLabel.text = (int)(target*100)+"% COMPLETE";
	}
	
	void OnClick()
	{	
        GameManager.Instance.PreviousScene = Application.loadedLevelName;
        // levelListController reads difficultyToLoad in its Start to pick which level list to
        // build.
        GameManager.Instance.levelToLoad = "New Level Select";
		GameManager.Instance.difficultyToLoad = difficulty;

		Application.LoadLevel("Loading Scene");
	}
		
}
