/*
 * Handles the back action, which is either the on-screen menu button's release or the Escape key.
 * Nothing happens while the more-games view is open, and the first press right after it closes is
 * swallowed. On the main menu, a first press arms exit for two seconds and a second press quits.
 * Elsewhere it sets GameManager.levelToLoad to the parent screen and opens the Loading Scene.
 */
using UnityEngine;
using System.Collections;

public class menuButtonDriver : MonoBehaviour {

    public VCButtonBase menuButton = null;

    /// <summary>
    /// True between the first and second back press on the main menu; ResetBackActive clears it
    /// after 2 s.
    /// </summary>
    bool backActive = false;
	
	IEnumerator ResetBackActive()
	{
		yield return new WaitForSeconds(2.0f);
		backActive = false;
	}
	
	// Use this for initialization
	void Start ()
	{
	}
	// Update is called once per frame
	void Update ()
	{
        if ((menuButton && menuButton.PressEndedThisFrame) || Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("Robin - IsMoreGamesOpen " + (MoreGamesButton.IsMoreGamesOpen ? "YES" : "NO"));
            Debug.Log("Robin - MoreGamesJustClosed " + (MoreGamesButton.MoreGamesJustClosed ? "YES" : "NO"));

            if (MoreGamesButton.IsMoreGamesOpen) return;
            // Consumes the flag, so only the one press right after closing is ignored.
            if (MoreGamesButton.MoreGamesJustClosed)
            {
                MoreGamesButton.MoreGamesJustClosed = false;
                return;
            }

            Debug.Log("Robin - MenuButtonDriver backpressed");
            Debug.Log("Robin - level is " + Application.loadedLevelName);

            if (Application.loadedLevelName == "Main Menu")
            {
                // The first press only arms the exit and shows a hint toast on Android. A second
                // press within the 2 s window cancels the reset and quits.
                if (!backActive)
                {
                    backActive = true;

                    if (Application.platform == RuntimePlatform.Android)
                    {
                        EtceteraAndroid.showToast("tap back again to exit", true);
                    }

                    StartCoroutine("ResetBackActive");
                }
                else
                {
                    StopCoroutine("ResetBackActive");
                    Application.Quit();
                }

                return;
            }
            else if (Application.loadedLevelName == "Difficulty Select")
            {
                GameManager.Instance.levelToLoad = "Main Menu";
            }
            else if (Application.loadedLevelName == "New Level Select")
            {
                GameManager.Instance.levelToLoad = "Difficulty Select";
                GameManager.Instance.LevelSelectBackgroundType = 1;
                GameManager.Instance.lastPlayedLevel = string.Empty;
            }
            else
            {
                GameManager.Instance.levelToLoad = "New Level Select";
                // Zeroed positions make levelSelectController.Awake treat the panel as unsaved and
                // record fresh defaults.
                GameManager.Instance.panelPosition = new Vector3(0, 0, 0);
                GameManager.Instance.clippingPanelPosition = new Vector3(0, 0, 0);
                GameManager.Instance.springPanelPosition = new Vector3(0, 0, 0);
            }

            // All non-main-menu paths go through the Loading Scene, which loads levelToLoad.
            Application.LoadLevel("Loading Scene");
        }
    }
}
