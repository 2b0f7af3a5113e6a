/*
 * At startup, starts the Flurry and Chartboost sessions, enables Android immersive mode and
 * targets 60 fps. It also records the native screen size in GameManager and lowers the rendering
 * resolution according to the saved graphics quality.
 */
using UnityEngine;

public class gameInit : MonoBehaviour {
	
	// Flurry
    public static string FLURRY_KEY_ANDROID = "YOUR_FLURRY_API_KEY";
	
	// Chartboost
	public static string CHARTBOOST_APPID_ANDROID = "YOUR_CHARTBOOST_APP_ID";
	public static string CHARTBOOST_APPSIG_ANDROID = "YOUR_CHARTBOOST_APP_SIGNATURE";

	// Use this for initialization
	void Start () 
	{
		Debug.Log("Dev -- HELLO!");
			
		Debug.Log("Dev -- Flurry!");
		// Flurry
		bool testMode = false;
		FlurryAndroid.onStartSession(FLURRY_KEY_ANDROID, false, testMode);

		Debug.Log("Dev -- Chartboost!");

		// Chartboost
		ChartboostAndroid.init(CHARTBOOST_APPID_ANDROID,CHARTBOOST_APPSIG_ANDROID, false);
		
		// Immersive Mode
		EtceteraAndroid.enableImmersiveMode(true);
		
		// frame rate
		Application.targetFrameRate = 60;

        // screen resolution (for lowering)
        GameManager.Instance.actualScreenWidth = Screen.width;
        // The size is stored before SetResolution changes Screen.width and Screen.height.
        GameManager.Instance.actualScreenHeight = Screen.height;
        // Quality 1 renders at 60% and 2 at 80%, e.g. 1920x1080 becomes 1152x648 or 1536x864; any
        // other value, including 0 when unset, keeps native resolution.
        if (PlayerPrefs.GetInt("graphicsQuality") == 1)
        {
            Screen.SetResolution((int)(Screen.width * 0.6f),(int)(Screen.height * 0.6f), true);
        }
        else if (PlayerPrefs.GetInt("graphicsQuality") == 2)
        {
            Screen.SetResolution((int)(Screen.width * 0.8f),(int)(Screen.height * 0.8f), true);
        }
	}
}
