using UnityEngine;

public class guiController : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		
		// Application.platform is the running player, so this branch is for every build except
		// iOS.
		if (Application.platform != RuntimePlatform.IPhonePlayer) {
		    
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
}
