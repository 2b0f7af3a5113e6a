/*
 * One instance per tutorial entry in the select menu; its game object name is both the PlayerPrefs
 * key for its completion tick and the choice of scene. Start shows the child Tick sprite when that
 * key holds 1. A click stores the matching scene name in GameManager.levelToLoad, stops menu music
 * and loads the loading scene.
 */
using UnityEngine;

public class tutorialButtonDriver : MonoBehaviour {

    #region Private Fields
    private UISprite tickSprite;
    #endregion

    // Use this for initialization
    void Start () {
        tickSprite = transform.Find("Tick").GetComponent<UISprite>();

        EnableTickSprite();
    }


    void EnableTickSprite()
    {
        // A missing key reads as 0, which leaves the tick's enabled state as set up in the scene.
        if (PlayerPrefs.GetInt(gameObject.name) == 1)
        {
            tickSprite.enabled = true;
        }
    }
    public void OnClick()
    {
        if(gameObject.name == "Tutorial 1")
        {
            GameManager.Instance.levelToLoad = "tutorial_1";
        }

        else if (gameObject.name == "Tutorial 2")
        {
            GameManager.Instance.levelToLoad = "tutorial_2";
        }

        else if (gameObject.name == "Tutorial 3")
        {
            GameManager.Instance.levelToLoad = "tutorial_3";
        }

        else if (gameObject.name == "Tutorial 4")
        {
            GameManager.Instance.levelToLoad = "tutorial_4";
        }

		else if (gameObject.name == "Tutorial 5")
        {
            GameManager.Instance.levelToLoad = "tutorial_5";
        }

        // Runs for every name; a name with no branch leaves levelToLoad unchanged.
        MusicManager.Instance.StopMenuMusic();
        Application.LoadLevel("Loading Scene");
    }
}
