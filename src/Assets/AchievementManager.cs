using UnityEngine;
using System.Collections.Generic;

public class AchievementManager : MonoBehaviour {
	
	// Play Games achievement ids (placeholders: the real ones are the publisher's)
	public const string LEGS_ACH_ID = "ACH_LEGS";
	public const string WHEELS_ACH_ID = "ACH_WHEELS";
	public const string CATFISH_ACH_ID = "ACH_CATFISH";
	public const string BAD_LUCK_ACH_ID = "ACH_BAD_LUCK";
	public const string BARSPINS_ACH_ID = "ACH_BARSPINS";
	public const string TABLES_ACH_ID = "ACH_TABLES";
	public const string SPINS_ACH_ID = "ACH_SPINS";
	
	private static AchievementManager instance;
	
	public static AchievementManager Instance {
		get {
			if (instance == null) {
				instance = new GameObject("0. AchievementManager").AddComponent<AchievementManager>();
				DontDestroyOnLoad(instance.gameObject);
				instance.SetupAchievements();
			}
			return instance;
		}
	}
	
	// Three target tricks in one run unlock each of these
	public List<TrickRunAchievement> trickRunAchievements = new List<TrickRunAchievement>();
	
	void SetupAchievements() {
		Trick onefootcan =   new Trick(13, "Can-can",         "onefootcan",   false, false, 1900, 1.2f, 1.15f, 0f,   TrickType.Air);
		Trick nofootcan =    new Trick(14, "No foot can-can", "nofootcan",    false, false, 2300, 1.5f, 0.9f, 0f,    TrickType.Air);
		Trick table =        new Trick(15, "Table",           "table",        false, false, 2000, 1.65f, 1.55f, 0f,  TrickType.Air);
		Trick onehandtable = new Trick(16, "One hand table",  "onehandtable", false, false, 2500, 1.7f, 1.6f, 0f,    TrickType.Air);
		Trick oldschool =    new Trick(21, "Old School",      "oldschool",    false, false, 1900, 1.8f, 1.7f, 0f,    TrickType.Air);
		Trick barspin =      new Trick(24, "Barspin",         "barspin",      true,  true,  2000, 1.8f, 1.4f, 1.35f, TrickType.Air);
		Trick doublebarspin =new Trick(25, "Double Barspin",  "null",         true,  true,  1500, 0f, 0f, 0f,        TrickType.Air);
		Trick triplebarspin =new Trick(26, "Triple Barspin",  "null",         true,  true,  1000, 0f, 0f, 0f,        TrickType.Air);
		Trick tailwhip =     new Trick(29, "Tailwhip",        "tailwhip",     true,  true,  2100, 1.85f, 1.45f, 1.4f,TrickType.Air);
		Trick doubletailwhip=new Trick(30, "Double Tailwhip", "null",         true,  true,  1600, 0f, 0f, 0f,        TrickType.Air);
		
		AddAchievement("Table Manners", "ACH_TABLE_MANNERS", "Land a table, a one hand table and a 360 table in one run.",
			Jump(0, table), Jump(0, onehandtable), Jump(1, table));
		AddAchievement("Spin Cycle", "ACH_SPIN_CYCLE", "Land a barspin, a double barspin and a triple barspin in one run.",
			Jump(0, barspin), Jump(0, doublebarspin), Jump(0, triplebarspin));
		AddAchievement("Whiplash", "ACH_WHIPLASH", "Land a tailwhip, a double tailwhip and a 360 tailwhip in one run.",
			Jump(0, tailwhip), Jump(0, doubletailwhip), Jump(1, tailwhip));
		AddAchievement("Old Timer", "ACH_OLD_TIMER", "Land an old school, a can-can and a no foot can-can in one run.",
			Jump(0, oldschool), Jump(0, onefootcan), Jump(0, nofootcan));
	}
	
	// A line of one jump: its 360s and its tricks in order
	List<TrickSegment> Jump(int numSpins, params Trick[] tricks) {
		List<TrickSegment> line = new List<TrickSegment>();
		line.Add(new TrickSegment(0, 0, numSpins, new List<Trick>(tricks), true));
		return line;
	}
	
	void AddAchievement(string achievementName, string achievementID, string description, List<TrickSegment> trick1, List<TrickSegment> trick2, List<TrickSegment> trick3) {
		TrickRunAchievement achievement = new TrickRunAchievement();
		achievement.AchievementName = achievementName;
		achievement.AchievementID = achievementID;
		achievement.AchievementDescription = description;
		achievement.targetTrick1 = trick1;
		achievement.targetTrick2 = trick2;
		achievement.targetTrick3 = trick3;
		trickRunAchievements.Add(achievement);
	}
	
	// Called at the end of each line
	public void CheckTrick(List<TrickSegment> currentTrick) {
		foreach (TrickRunAchievement achievement in trickRunAchievements) {
			if (TricksMatch(currentTrick, achievement.targetTrick1)) {
				achievement.trick1Completed = true;
			}
			if (TricksMatch(currentTrick, achievement.targetTrick2)) {
				achievement.trick2Completed = true;
			}
			if (TricksMatch(currentTrick, achievement.targetTrick3)) {
				achievement.trick3Completed = true;
			}
		}
	}
	
	// Same match as challengeController.CheckTrick
	bool TricksMatch(List<TrickSegment> trick1, List<TrickSegment> trick2) {
		if (trick1.Count != trick2.Count)
			return false;
		
		for (int i = 0; i < trick1.Count; i++) {
			if (trick1[i].numBackflips != trick2[i].numBackflips) {
				return false;
			}
			if (trick1[i].numFrontflips != trick2[i].numFrontflips) {
				return false;
			}
			if (trick1[i].numSpins != trick2[i].numSpins) {
				return false;
			}
			
			if (trick1[i].tricks.Count != trick2[i].tricks.Count) {
				return false;
			}
			
			for (int j = 0; j < trick1[i].tricks.Count; j++) {
				if (trick1[i].tricks[j].id != trick2[i].tricks[j].id) {
					return false;
				}
			}
		}
		return true;
	}
	
	// End of level
	public void ReportAchievements() {
		foreach (TrickRunAchievement achievement in trickRunAchievements) {
			if (achievement.trick1Completed && achievement.trick2Completed && achievement.trick3Completed) {
				Debug.Log("Achievement: " + achievement.AchievementName);
				PlayGameServices.unlockAchievement(achievement.AchievementID, true);
			}
		}
	}
	
	// Restart or leaving the level: forget the run
	public void Reset() {
		foreach (TrickRunAchievement achievement in trickRunAchievements) {
			achievement.trick1Completed = false;
			achievement.trick2Completed = false;
			achievement.trick3Completed = false;
		}
	}
	
	public void LogBarspin() {
		PlayGameServices.incrementAchievement(BARSPINS_ACH_ID, 1);
	}
	
	public void LogTable() {
		PlayGameServices.incrementAchievement(TABLES_ACH_ID, 1);
	}
	
	public void LogSpin() {
		PlayGameServices.incrementAchievement(SPINS_ACH_ID, 1);
	}
}
