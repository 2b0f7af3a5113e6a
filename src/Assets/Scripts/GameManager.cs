/*
 * Keeps game-wide settings and the level data in one GameManager that is made on first use and
 * kept across scene loads. The first read of Instance creates it and builds the data in order: the
 * target-trick table, then the 60 levels that index into that table, then the unlock thresholds.
 * Levels are looked up by ids like "3_7". Progress is counted from PlayerPrefs flags for each
 * level and compared against the thresholds.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Three tiers per kind of challenge; SetupLevels fills the scores as one, two and three times a
/// base.
/// </summary>
[System.Serializable]
public class LevelChallenge {
	public string levelName = string.Empty;
	public string levelFileName = string.Empty;
	public int trickScore1, trickScore2, trickScore3;
	public int levelScore1, levelScore2, levelScore3;
	public string targetTrickName1, targetTrickName2, targetTrickName3;
	public string leaderBoardID = string.Empty;
	public int levelWorld = 1;
	public int levelDifficulty = 1;
	
	public List<TrickSegment> targetTrick1;
	public List<TrickSegment> targetTrick2;
	public List<TrickSegment> targetTrick3;	
}

/// <summary>
/// A plain record filled by its constructor; EndOfLevelController treats an empty unlockName as no
/// unlock.
/// </summary>
public class GameUnlock
{
	public string unlockName;
	public int challengesRequired;
	public string notificationTitle;
	public string notificationDescription;
	
	public GameUnlock(string newUnlockName, int newChallengesRequired, string newNotificationTitle, string newNotificationDescription)
	{
		unlockName = newUnlockName;
		challengesRequired = newChallengesRequired;
		notificationTitle = newNotificationTitle;
		notificationDescription = newNotificationDescription;
	}
		
}

public class GameManager : MonoBehaviour {
	
	private static GameManager instance;
	
	public static GameManager Instance {
		get {
			// Setup runs only here, right after the object is made, and nothing else in this class
			// assigns instance, so the data is built once.
			if (instance == null) {
				instance = new GameObject("0. GameManager").AddComponent<GameManager>();
				// Keeps fields such as levelToLoad alive across Application.LoadLevel.
				DontDestroyOnLoad(instance.gameObject);
				instance.Setup();
			}
			return instance;
		}
	}
	
	// Scene flow
	public string levelToLoad = string.Empty;
	public string PreviousScene = string.Empty;
	public string lastPlayedLevel = string.Empty;
	public string levelIdentifier = string.Empty;
	public int difficultyToLoad = 1;
	public int LevelSelectBackgroundType = 1;
	public bool menuMusicIsFading;
	
	// Old level select panel
	public Vector3 panelPosition;
	public Vector2 clippingPanelPosition;
	public Vector3 springPanelPosition;
	
	// In game
	public bool isPaused;
	public bool recordingInProgress;
	public bool inGameButtonsEnabled;
	public bool topTextShouldBeOrange;
	public bool tutorialDisplayInProgress;
	public bool shouldDisplayInfoAtStart;
	public List<KeyValuePair<string, float>> messageQueue = new List<KeyValuePair<string, float>>();
	public bool tricks1Unlocked = true;
	public bool tricks2Unlocked = true;
	public bool spinUnlocked = true;
	
	public int actualScreenWidth;
	public int actualScreenHeight;
	
	// Levels
	public LevelChallenge currentLevelChallenges;
	public Dictionary<string, LevelChallenge> challengeDictionary = new Dictionary<string, LevelChallenge>();
	public List<string> difficulty1_Challenges = new List<string>();
	public List<string> difficulty2_Challenges = new List<string>();
	public List<string> difficulty3_Challenges = new List<string>();
	public List<string> difficulty4_Challenges = new List<string>();
	public List<string> difficulty5_Challenges = new List<string>();
	
	// Unlocks, in ascending order of challenges required
	public List<GameUnlock> gameUnlocks = new List<GameUnlock>();
	
	// Target tricks, easiest first
	private List<string> targetNames = new List<string>();
	/// <summary>
	/// Parallel to targetNames: index i holds the jump named by targetNames[i], and SetupLevels
	/// picks both by position.
	/// </summary>
	private List<List<TrickSegment>> targetTricks = new List<List<TrickSegment>>();
	
	private string[] worldNames = {"Woods", "Canyon", "Ranch", "Peak", "Backwoods"};
	
	// Builds the data when the instance is made, so it is there before any Awake reads it
	void Setup() {
		SetupTargetTricks();
		SetupLevels();
		SetupUnlocks();
	}
	
	// name, spins (360s) in the jump, then the trick ids of the jump in order (the ids of trickController.SetupTricks)
	void SetupTargetTricks() {
		// Twenty-one entries, indexes 0 to 20. SetupLevels reads up to index 20, so the list must
		// keep at least 21, and reordering it changes every level's targets.
		AddTargetTrick("Table",            0, 15);
		AddTargetTrick("Can-can",          0, 13);
		AddTargetTrick("Turndown",         0, 11);
		AddTargetTrick("Barspin",          0, 24);
		AddTargetTrick("Tailwhip",         0, 29);
		AddTargetTrick("Superman",         0, 18);
		// No trick ids, so this is a jump of one 360 with an empty trick list.
		AddTargetTrick("360",              1);
		AddTargetTrick("Old School",       0, 21);
		AddTargetTrick("Kickout",          0, 12);
		AddTargetTrick("Decade",           0, 34);
		AddTargetTrick("Cliffhanger",      0, 20);
		AddTargetTrick("Double Barspin",   0, 25);
		AddTargetTrick("360 Table",        1, 15);
		AddTargetTrick("Bikeflip",         0, 39);
		AddTargetTrick("Table to Barspin", 0, 15, 24);
		AddTargetTrick("Double Tailwhip",  0, 30);
		AddTargetTrick("360 Barspin",      1, 24);
		AddTargetTrick("Triple Barspin",   0, 26);
		AddTargetTrick("360 X-up",         1, 23);
		AddTargetTrick("Double Bikeflip",  0, 40);
		AddTargetTrick("720 Tailwhip",     2, 29);
	}
	
	/// <summary>
	/// Extra ids become one jump in order, so Table to Barspin holds 15 then 24 in a single
	/// segment.
	/// </summary>
	void AddTargetTrick(string trickName, int numSpins, params int[] trickIds) {
		targetNames.Add(trickName);
		targetTricks.Add(OneJump(numSpins, trickIds));
	}
	
	// A line of one jump, as a line is compared with a target: its 360s and the ids of its tricks in order
	public static List<TrickSegment> OneJump(int numSpins, params int[] trickIds) {
		// Only id is set on each Trick, the order of trickIds is kept, and the whole list goes
		// into one TrickSegment.
		List<Trick> tricks = new List<Trick>();
		foreach (int id in trickIds) {
			Trick trick = new Trick();
			trick.id = id;
			tricks.Add(trick);
		}
		List<TrickSegment> line = new List<TrickSegment>();
		line.Add(new TrickSegment(0, 0, numSpins, tricks, true));
		return line;
	}
	
	void SetupLevels() {
		// Five worlds of twelve levels give 60 ids, from "1_1" to "5_12".
		for (int world = 1; world <= 5; world++) {
			List<string> worldList = ReturnLevelListForDifficulty(world);
			
			for (int n = 1; n <= 12; n++) {
				LevelChallenge level = new LevelChallenge();
				string id = world + "_" + n;
				
				level.levelName = worldNames[world - 1] + " " + n;
				level.levelFileName = id;
				level.levelWorld = world;
				level.levelDifficulty = world;
				// Levels 1 to 6 have the world's difficulty and 7 to 12 one more, except in world
				// 5, which stays at 5: level 2_8 has difficulty 3.
				if (n > 6 && world < 5) {
					level.levelDifficulty = world + 1;
				}
				
				// Difficulty 3 gives trick tiers 2000, 4000 and 6000 and level tiers 10000, 20000
				// and 30000.
				int trickScore = 1000 + 500 * (level.levelDifficulty - 1);
				int levelScore = 5000 + 2500 * (level.levelDifficulty - 1);
				level.trickScore1 = trickScore;
				level.trickScore2 = trickScore * 2;
				level.trickScore3 = trickScore * 3;
				level.levelScore1 = levelScore;
				level.levelScore2 = levelScore * 2;
				level.levelScore3 = levelScore * 3;
				
				// easy, medium and hard target tricks, three steps apart on the list
				int target = (world - 1) * 3 + (n - 1) % 3;
				level.targetTrickName1 = targetNames[target];
				// Levels with the same target share one list object rather than a copy.
				level.targetTrick1 = targetTricks[target];
				level.targetTrickName2 = targetNames[target + 3];
				level.targetTrick2 = targetTricks[target + 3];
				level.targetTrickName3 = targetNames[target + 6];
				level.targetTrick3 = targetTricks[target + 6];
				
				level.leaderBoardID = "LB_" + id;
				
				// Dictionary.Add throws on a duplicate id, so SetupLevels must run only once.
				challengeDictionary.Add(id, level);
				// Lists are chosen by world number, not difficulty: 1_8, which has difficulty 2,
				// goes into difficulty1_Challenges.
				worldList.Add(id);
			}
		}
	}
	
	/// <summary>
	/// Thresholds ascend; NumOfChallengesTilUnlock uses the first entry whose name matches.
	/// </summary>
	void SetupUnlocks() {
		gameUnlocks.Add(new GameUnlock("unlockWorld2", 15, "Canyon unlocked!", "World 2 is open."));
		gameUnlocks.Add(new GameUnlock("oppoSpinUnlocked", 30, "Opposite spins unlocked!", "Double tap the trick stick before a spin to spin the other way."));
		gameUnlocks.Add(new GameUnlock("unlockWorld3", 45, "Ranch unlocked!", "World 3 is open."));
		gameUnlocks.Add(new GameUnlock("advancedGrindsUnlocked", 70, "Advanced grinds unlocked!", "Turn them on in the options."));
		gameUnlocks.Add(new GameUnlock("unlockWorld4", 90, "Peak unlocked!", "World 4 is open."));
		gameUnlocks.Add(new GameUnlock("boostRacerUnlock", 120, "Boost and racer unlocked!", "Lean hard forward or back to boost."));
		gameUnlocks.Add(new GameUnlock("unlockWorld5", 150, "Backwoods unlocked!", "World 5 is open."));
		gameUnlocks.Add(new GameUnlock("glitchModeUnlocked", 200, "Glitch mode unlocked!", "Turn it on in the options. Scores made in glitch mode don't go to the leaderboards."));
	}
	
	public LevelChallenge ReturnChallengesForLevel(string levelIdentifier) {
		LevelChallenge level;
		// An unknown id leaves level null, which is returned; a null id makes TryGetValue throw.
		challengeDictionary.TryGetValue(levelIdentifier, out level);
		return level;
	}
	
	public void SetCurrentChallenges(string levelIdentifier) {
		currentLevelChallenges = ReturnChallengesForLevel(levelIdentifier);
	}
	
	/// <summary>
	/// Any value other than 2 to 5, including 0 and 6, gives difficulty1_Challenges.
	/// </summary>
	public List<string> ReturnLevelListForDifficulty(int difficulty) {
		if (difficulty == 2) {
			return difficulty2_Challenges;
		} else if (difficulty == 3) {
			return difficulty3_Challenges;
		} else if (difficulty == 4) {
			return difficulty4_Challenges;
		} else if (difficulty == 5) {
			return difficulty5_Challenges;
		}
		return difficulty1_Challenges;
	}
	
	// The list of the current level's world (world 1 in tutorials)
	public List<string> ReturnCurrentLevelList() {
		// Reads the levelIdentifier field; an id not in the dictionary falls back to world 1's
		// list.
		LevelChallenge level = ReturnChallengesForLevel(levelIdentifier);
		if (level == null) {
			return difficulty1_Challenges;
		}
		return ReturnLevelListForDifficulty(level.levelWorld);
	}
	
	public int CalculateNoCompletedChallenges() {
		int challengesCompleted = 0;
		
		foreach (string id in challengeDictionary.Keys) {
			// Each level can add up to 10: its completion flag plus three tiers each of level
			// score, trick score and target trick, read from keys such as Level2_5_trickScore3.
			// Only a stored 1 counts, so the total is at most 600.
			if (PlayerPrefs.GetInt("Level" + id + "_levelCompleted") == 1) {
				challengesCompleted++;
			}
			for (int difficulty = 1; difficulty <= 3; difficulty++) {
				if (PlayerPrefs.GetInt("Level" + id + "_levelScore" + difficulty) == 1) {
					challengesCompleted++;
				}
				if (PlayerPrefs.GetInt("Level" + id + "_trickScore" + difficulty) == 1) {
					challengesCompleted++;
				}
				if (PlayerPrefs.GetInt("Level" + id + "_targetTrick" + difficulty) == 1) {
					challengesCompleted++;
				}
			}
		}
		
		return challengesCompleted;
	}
	
	public int NumOfChallengesTilUnlock(string unlockName) {
		foreach (GameUnlock unlock in gameUnlocks) {
			if (unlock.unlockName == unlockName) {
				// Recounts every flag on each call: with 40 done, unlockWorld3 at 45 gives 5,
				// while a passed threshold or an unknown name gives 0.
				return Mathf.Max(0, unlock.challengesRequired - CalculateNoCompletedChallenges());
			}
		}
		return 0;
	}
}
