using UnityEngine;

/* Unlocks.cs
     Enumerators to specify what kind of lock a level has
     These locks have a name attached (variable) and when true
     this level type is unlocked.
*/
public enum Unlock
{
    /// <summary>
    /// none is 0, so it is the value of any Unlock field that was never assigned.
    /// </summary>
    none,
    diff2Unlocked, 
    diff3Unlocked,
    diff4Unlocked,
    diff5Unlocked,
}
