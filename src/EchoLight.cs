using UnityEngine;

/* EchoLight.cs
     Enumerators to specify which the type of lights this level will use.
*/
public enum EchoLightType
{
    OFF, // No in game lighting will be set up
    MAIN_DIRECTIONAL, //Set up a Directional Light which glows across the level like the Sun 
    MAIN_POINT, // Set up a Point light which acts like a street lamp shining pure white light at first 
    FOUR_POINT, // Set up 4 Point lights prefabs which act like street lamps in a full 360 degree area
}


namespace AnimationOrTween
{
    /// <summary>
    /// Possible play methods.
    /// </summary>

    public enum Direction
    {
        /// <summary>
        /// The values are -1, 0 and 1, so casting a Direction to int gives the sign of playback.
        /// Keep them if any code relies on that.
        /// </summary>
        Reverse = -1, // Playback in reverse
        Toggle = 0,   // Either play forward if not playing, or reverse from current position
        Forward = 1,  // Playback from the beginning
    }
    /// <summary>
    /// Choose whether to disable the game object after finishing to play a reverse tween
    /// </summary>

    public enum DisableCondition
    {
        /// <summary>
        /// These values follow the same sign convention as Direction: -1 pairs with Reverse and 1
        /// with Forward.
        /// </summary>
        DisableAfterReverse = -1, // After playing an animation in reserve, it will be disable animation object.
        DoNotDisable = 0,         // Do not disable the game object after reverse animation is finished.
        DisableAfterForward = 1,  // After playing an animation forward, it will disable animation object.
    }
}
