using UnityEngine;

public enum TutorialMessage
{
    /// <summary>
    /// ChangeTutorialText in tutorialOneController maps each value to exactly one sprite name.
    /// </summary>
    pump, //tap and hold the pump button
    releasePump,
    tiltInAir,
    pumpToDive,
    completeTutorialOne,
    releaseReminder,
    diveReminder,
    pumpReminder,
}
