/*
 * Tracks run achievements that need three particular one-jump tricks landed in the same run, and
 * passes counted trick achievements to Play Games. The instance is created on first use, survives
 * scene loads and builds its list of four achievements once. As each line ends, CheckTrick marks
 * matching targets. At the end of a level, ReportAchievements unlocks those with all three marked,
 * and Reset clears the marks for the next run. The Log methods skip the list and increment an
 * incremental achievement by one per call.
 */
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
			// First access creates the object, keeps it across scenes and fills the achievement
			// list; while it exists, later accesses reuse it, so the list is built only once.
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
	
	// Each a line of one jump: its 360s and its trick ids (of trickController.SetupTricks)
	void SetupAchievements() {
		AddAchievement("Table Manners", "ACH_TABLE_MANNERS", "Land a table, a one hand table and a 360 table in one run.",
			GameManager.OneJump(0, 15), GameManager.OneJump(0, 16), GameManager.OneJump(1, 15));
		AddAchievement("Spin Cycle", "ACH_SPIN_CYCLE", "Land a barspin, a double barspin and a triple barspin in one run.",
			GameManager.OneJump(0, 24), GameManager.OneJump(0, 25), GameManager.OneJump(0, 26));
		AddAchievement("Whiplash", "ACH_WHIPLASH", "Land a tailwhip, a double tailwhip and a 360 tailwhip in one run.",
			GameManager.OneJump(0, 29), GameManager.OneJump(0, 30), GameManager.OneJump(1, 29));
		AddAchievement("Old Timer", "ACH_OLD_TIMER", "Land an old school, a can-can and a no foot can-can in one run.",
			GameManager.OneJump(0, 21), GameManager.OneJump(0, 13), GameManager.OneJump(0, 14));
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
		// One trick can mark several achievements, and marks are only ever set here, so the three
		// targets may be landed on any lines of the run and in any order.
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
		// Exact structural match: the same number of segments, then per segment the same backflip,
		// frontflip and spin counts and the same trick ids in the same order. For example, a
		// segment holding a table and then a barspin has two ids and does not match a target of a
		// table alone.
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
			// Marks are not cleared here, so a second call before Reset unlocks the same
			// achievements again.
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
