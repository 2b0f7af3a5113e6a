/*
 * Starts Play Games sign-in on launch unless the saved autoLogin value is 0 or below.
 */
using UnityEngine;

public class GameCenterInit : MonoBehaviour {

    
	void Start () 
	{
        if(PlayerPrefs.GetInt("autoLogin",1)>0)
		    PlayGameServices.authenticate ();
    }
}
