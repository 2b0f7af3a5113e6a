/*
 * Lazy singleton: the first read of Instance makes a new GameObject named "0. SceneManager"
 * carrying this component, and later reads return that same component.
 */
using UnityEngine;

public class sceneController : MonoBehaviour
{
    public string levelName = string.Empty;
    public string levelToLoad { get; set; }
    private static sceneController instance;

    public static sceneController Instance
    {
        get
        {
            return instance ?? (instance = new GameObject("0. SceneManager")
                                               .AddComponent<sceneController>());
        }
    }

    public void DoSomeAwesomeStuff()
    {
        Debug.Log("I'm doing awesome stuff");
    }
}
