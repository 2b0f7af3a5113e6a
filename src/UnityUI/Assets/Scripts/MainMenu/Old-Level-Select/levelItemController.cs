/*
 * Runs one entry in the level list, showing a level's name and an animated bar for how many of its
 * ten challenges are done. levelListController sets the name and id right after creating the item,
 * before Start calls UpdateInfo. A first click selects the level and updates the details panel. A
 * click on the level already selected records it in GameManager and loads the loading scene.
 */
using UnityEngine;
using System.Collections;

public class levelItemController : MonoBehaviour
{
	string levelNumber;
	string levelName;
	
	UISlider progressSlider;
	UILabel levelNameLabel;		
	
	levelListController levelListController;
	 
	void Start ()
	{
		progressSlider = transform.Find("Progress Bar").GetComponent<UISlider>();
		levelNameLabel= transform.Find("Level Name").GetComponent<UILabel>();
		
		levelListController = GameObject.Find("Levels").GetComponent<levelListController>();
		
		UpdateInfo();
	}
	
	public void SetLevelName(string name)
	{
		levelName = name;
	}
	
	public void SetLevelNumber(string num)
	{
		levelNumber = num;
	}
				
	/// <summary>
	/// Needs SetLevelName, SetLevelNumber and the Start lookups to have run first.
	/// </summary>
	public void UpdateInfo()
	{
		levelNameLabel.text = levelName;
		
		SetProgressSlider();
	}
	
	void SetProgressSlider()
	{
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
		
		if(numCompleted==0)
		{
			progressSlider.value = 0f;
		} else 
		{
			// The fraction of ten challenges, so 3 done gives 0.3.
			StartCoroutine("AnimateSlider", numCompleted/10.0f);
		}
	}
	
	IEnumerator AnimateSlider(float target)
	{
		float timeMult = 60f*Time.deltaTime;
		float i = 0;
		while(i<=target)
		{
			progressSlider.value = i;
			yield return null;
			i+= (2.0f/100f)*timeMult;
		}
	
		progressSlider.value = target;
	}
	
	void OnClick()
	{
		// The selection itself is changed by levelListController.UpdateLevelDetails, so a second
		// click on the same item takes the load branch.
		if(levelListController.currentlySelectedLevel != levelNumber)
		{
			levelListController.UpdateLevelDetails(levelNumber);
		} else if (levelListController.currentlySelectedLevel == levelNumber)
		{
			MusicManager.Instance.StopMenuMusic();
			GameManager.Instance.lastPlayedLevel = levelNumber;
			GameManager.Instance.PreviousScene = Application.loadedLevelName;
			GameManager.Instance.currentLevelChallenges = GameManager.Instance.ReturnChallengesForLevel(levelNumber);
			GameManager.Instance.levelIdentifier = levelNumber;
			// The file to load comes from the level's challenge data, looked up by id.
			GameManager.Instance.levelToLoad = GameManager.Instance.currentLevelChallenges.levelFileName;
			
			Application.LoadLevel("Loading Scene");
		}
	}
}
