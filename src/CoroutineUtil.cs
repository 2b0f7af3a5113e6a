using System.Collections;
using UnityEngine;

public static class CoroutineUtil
{
    // Coroutine version of 'yield return new WaitForSeconds' that doesn't take
    // time scale into account
    public static IEnumerator WaitForRealSeconds(float time)
    {
        float start = Time.realtimeSinceStartup;
        // Checked once per frame; a zero or negative time ends without yielding.
        while (Time.realtimeSinceStartup < start + time)
        {
            yield return null;
        }
    }
}
