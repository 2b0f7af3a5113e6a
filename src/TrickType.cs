using UnityEngine;

/* TrickType.cs
     Enumerators to specify which kind of tricks their being performed in any given level 
*/
public enum TrickType {
    /// <summary>
    /// The order sets the underlying ints 0, 1 and 2, so inserting a value shifts every later one.
    /// </summary>
    Air,
    Grind,
    Manual,
}
