using UnityEngine;
using System.Collections.Generic;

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
