/*
 * Builds the level list for the difficulty stored in GameManager and drives two level-details
 * panels that take turns. Start picks the challenge list, creates one item per level, lays the
 * items out with the grid, and shows either the last played level or the first one. Each new
 * selection fills the waiting panel and swaps which panel is current. The old panel slides out
 * while the new one slides to the middle, in a direction set by the two levels' order in the list.
 * The background is also pointed at the selected level's world.
 */
using UnityEngine;
using System.Collections.Generic;

public class levelListController : MonoBehaviour {

	public Transform levelPrefab;
	
	int difficulty;
	
	/// <summary>
	/// Id of the level in the front panel. It is empty after Start until UpdateDetails sets it, and
	/// levelItemController compares against it to tell a select click from a play click.
	/// </summary>
	public string currentlySelectedLevel{ get; set; }
	
	List<string> challengeList;
	
	//two controllers - Display1 and Display2
	levelDetailsController levelDetailsController1;
	levelDetailsController levelDetailsController2;
	
	LevelSelectBackgroundController bgController;
	
	//somewhere to set points for the overview panels to tween to and from
	Transform detailsIn;
	Transform detailsMiddle;
	Transform detailsOut;
	
	//1=controller 1, 2=controller 2
	int detailDisplayNo = 2;
	
	TapToPlayController tooltip;
	
	void Awake()
	{
		levelDetailsController1 = GameObject.Find("Level Details 1").GetComponent<levelDetailsController>();
		levelDetailsController2 = GameObject.Find("Level Details 2").GetComponent<levelDetailsController>();
	}
	
	void Start () 
	{
		currentlySelectedLevel=string.Empty;
		tooltip = GameObject.Find("Tap to play PANEL").GetComponent<TapToPlayController>();
		
		difficulty = GameManager.Instance.difficultyToLoad;
		
		bgController = GameObject.Find("Anchor").GetComponent<LevelSelectBackgroundController>();
		
		detailsIn = GameObject.Find("Details In").transform;
		detailsMiddle = GameObject.Find("Details Middle").transform;
		detailsOut = GameObject.Find("Details Out").transform;
		
		CreateListItems();
		UpdateGrid();
		
		UpdateDetails();
		
		
	}
	
	public void UpdateDetails()
	{
		
		// Reselects the last played level only if a level was played and its id belongs to this
		// difficulty's list; otherwise the first level is shown. Either way panel 1 is filled,
		// which matches detailDisplayNo starting at 2.
		if(GameManager.Instance.lastPlayedLevel!=string.Empty && challengeList.Contains(GameManager.Instance.levelIdentifier))
		{
			currentlySelectedLevel = GameManager.Instance.levelIdentifier;
			levelDetailsController1.UpdateDisplayedLevel(GameManager.Instance.levelIdentifier);
			bgController.UpdateTarget(GameManager.Instance.ReturnChallengesForLevel(GameManager.Instance.levelIdentifier).levelWorld);
		} else 
		{
			currentlySelectedLevel = challengeList[0];
			levelDetailsController1.UpdateDisplayedLevel(challengeList[0]);
			bgController.UpdateTarget(GameManager.Instance.ReturnChallengesForLevel(challengeList[0]).levelWorld);
		}
		
	}
	
	void CreateListItems()
	{
		// Difficulties outside 1 to 4 fall back to the difficulty 5 list.
		if(difficulty==1)
		{
			challengeList = GameManager.Instance.difficulty1_Challenges;
		} else if (difficulty==2)
		{
			challengeList = GameManager.Instance.difficulty2_Challenges;
		} else if (difficulty==3)
		{
			challengeList = GameManager.Instance.difficulty3_Challenges;
		} else if (difficulty==4)
		{
			challengeList = GameManager.Instance.difficulty4_Challenges;
		} else if (difficulty==5)
		{
			challengeList = GameManager.Instance.difficulty5_Challenges;
		} else 
		{
			challengeList = GameManager.Instance.difficulty5_Challenges;
		}
		
		foreach(string identifier in challengeList)
		{
			GameObject tempObj = ((Transform) Instantiate(levelPrefab)).gameObject; 
			tempObj.transform.parent = gameObject.transform;
			tempObj.transform.localScale = new Vector3(1f,1f,1f);
			// The start position and layer are fixed here. The real layout is applied afterwards
			// by UIGrid.Reposition in UpdateGrid.
			tempObj.transform.localPosition = new Vector3(-159f,-58f,0f);
			tempObj.layer = 8;
			
			// The item's controller sits on the prefab's "Wrapper" child. Its name and id are set
			// here, before its Start runs and reads them.
			levelItemController levelItem = tempObj.transform.Find("Wrapper").GetComponent<levelItemController>();
			
			levelItem.SetLevelName(GameManager.Instance.ReturnChallengesForLevel(identifier).levelName);
			levelItem.SetLevelNumber(identifier);
		}
		
		
	}
	
	void UpdateGrid()
	{
		gameObject.GetComponent<UIGrid>().Reposition();
	}
	
	void UpdateItemPositions()
	{
		for(int i= 0; i<gameObject.transform.childCount; i++)
		{
			Transform childTransform = gameObject.transform.GetChild(i);
			
			// Moves each child to x = -176 and keeps its y.
			childTransform.localPosition = new Vector3(-176, childTransform.localPosition.y, 0);
			
		}
	}
	
	public void UpdateLevelDetails(string level)
	{
		tooltip.setAlphaToZeroAndRestartCoroutine();
		bool goRight = false;
		
		// IndexOf gives -1 for an id not in the list, including the empty starting selection, so
		// that case counts as moving forward. For example, with the current level at index 3 and
		// index 1 clicked, goRight is true.
		if(challengeList.IndexOf(currentlySelectedLevel)>challengeList.IndexOf(level))
		{
			goRight = true;
		} else 
		{
			goRight = false;
		}
		
		currentlySelectedLevel = level;		
		
		bgController.UpdateTarget(GameManager.Instance.ReturnChallengesForLevel(level).levelWorld);
		
		// detailDisplayNo names the panel that receives the next level and then flips. The other
		// panel, the one showing now, is slid away.
		if(detailDisplayNo == 1)
		{
			levelDetailsController1.UpdateDisplayedLevel(level);
			detailDisplayNo = 2;
			
			if(goRight)
			{
				// Going right, the old panel moves from middle to out and the new one comes to the
				// middle from the in point. Going left, the old panel moves to in and the new one
				// arrives from out.
				TweenTransform.Begin(levelDetailsController2.gameObject,0.3f,detailsMiddle,detailsOut);
				levelDetailsController1.transform.position = detailsIn.position;
				TweenTransform.Begin(levelDetailsController1.gameObject,0.3f,detailsIn,detailsMiddle);
			} else
			{
				TweenTransform.Begin(levelDetailsController2.gameObject,0.3f,detailsMiddle,detailsIn);
				levelDetailsController1.transform.position = detailsIn.position;
				TweenTransform.Begin(levelDetailsController1.gameObject,0.3f,detailsOut,detailsMiddle);
			}
			
		} else if(detailDisplayNo == 2)
		{
			levelDetailsController2.UpdateDisplayedLevel(level);
			detailDisplayNo = 1;
			
			if(goRight)
			{
				TweenTransform.Begin(levelDetailsController1.gameObject,0.3f,detailsMiddle,detailsOut);
				levelDetailsController2.transform.position = detailsIn.position;
				TweenTransform.Begin(levelDetailsController2.gameObject,0.3f,detailsIn,detailsMiddle);
			} else
			{
				TweenTransform.Begin(levelDetailsController1.gameObject,0.3f,detailsMiddle,detailsIn);
				levelDetailsController2.transform.position = detailsIn.position;
				TweenTransform.Begin(levelDetailsController2.gameObject,0.3f,detailsOut,detailsMiddle);
			}
		}
		
	}
		
}
