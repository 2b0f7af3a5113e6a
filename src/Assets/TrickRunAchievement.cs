/*
 * Serializable record of one achievement that requires three target trick sequences, each paired
 * with a flag marking it completed.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TrickRunAchievement
{
    public string AchievementName;
    public string AchievementID;
    public string AchievementDescription;
    public List<TrickSegment> targetTrick1;
    public List<TrickSegment> targetTrick2;
    public List<TrickSegment> targetTrick3;

    public bool trick1Completed;
    public bool trick2Completed;
    public bool trick3Completed;
}
