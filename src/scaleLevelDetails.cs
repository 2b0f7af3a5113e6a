using UnityEngine;

public class scaleLevelDetails : MonoBehaviour {
	
	// Use this for initialization
	
	#region PublicFields
	public Camera uiCamera;
	#endregion
	
	#region PrivateFields
	private BoxCollider detailsCollider;
	private Transform detailsIn;
	private Transform detailsMiddle;
	private Transform detailsOut;
	private GameObject levelDetails1;
	private GameObject levelDetails2;
	private GameObject levelList;
	
	private float screenWidth;
	private float detailsSize;
	private float leftTargetSize;
	#endregion
	
	void Start () {
		
		levelDetails1 = GameObject.Find("Level Details 1");
		levelDetails2 = GameObject.Find("Level Details 2");
		levelList =  GameObject.Find("Levels");
		detailsIn = GameObject.Find("Details In").transform;
		detailsMiddle = GameObject.Find("Details Middle").transform;
		detailsOut = GameObject.Find("Details Out").transform;
		
		//the left panel is our level details panel
		//the right panel is the leaderboards/trick recordings etc
		detailsCollider = levelDetails1.transform.GetComponent<BoxCollider>();
		// This is measured once at the starting scale and used as the fixed reference width for
		// every later rescale.
		detailsSize = BoundsToScreenRect(detailsCollider.bounds).width;
		
		UpdateScale();
	}
	
	void LateUpdate () {
		
		// Screen.width is an int compared with the stored float. Any change, such as a resize or
		// rotation, triggers a rescale.
		if (Screen.width != screenWidth)
		{
			UpdateScale();
		}
	}
	
	void UpdateScale()
	{
		screenWidth = Screen.width;
		
		//we want the div between the panels to be in the center of the screen
		leftTargetSize = screenWidth * 0.62f;
		
		// For example, a 1024 px screen gives a target of 634.88. With an 800 px panel that yields
		// a scale of about 0.79.
		float scale = leftTargetSize/detailsSize;
		
		// Panels only shrink. A scale above 1 leaves the previous scale in place, so a larger
		// screen after a smaller one keeps the smaller size.
		if (scale <= 1f)
		{
			levelDetails1.transform.localScale = new Vector3(scale, scale, 1f);
			levelDetails2.transform.localScale = new Vector3(scale, scale, 1f);
		    // The UIButtonScale hover and unpressed targets are updated as well, so button tweens
		    // return to the new size and not the authored one.
		    levelDetails1.GetComponent<UIButtonScale>().hover = new Vector3(scale, scale, scale);
		    levelDetails1.GetComponent<UIButtonScale>().unpressed = new Vector3(scale, scale, scale);
			levelDetails2.GetComponent<UIButtonScale>().hover = new Vector3(scale, scale, scale);
		    levelDetails2.GetComponent<UIButtonScale>().unpressed = new Vector3(scale, scale, scale);
			levelList.transform.localScale = new Vector3(scale, scale, scale);
			detailsIn.localScale =  new Vector3(scale, scale, 1f);
			detailsOut.localScale =  new Vector3(scale, scale, 1f);
			detailsMiddle.localScale =  new Vector3(scale, scale, 1f);
		}
		
		// The panel centre sits at 32% of the screen width and is vertically centred.
		// detailsMiddle is placed at the same point.
		levelDetails1.transform.position = uiCamera.ScreenToWorldPoint(new Vector3
		                (Screen.width * 0.32f, Screen.height/2, 0f));
		detailsMiddle.position = uiCamera.ScreenToWorldPoint(new Vector3
		                (Screen.width * 0.32f, Screen.height/2, 0f));

		
    }
	
	
	/// <summary>
	/// This returns a rect with y measured from the top of the screen. It uses the top-left and
	/// bottom-right corners at z 0 and ignores depth.
	/// </summary>
	public Rect BoundsToScreenRect(Bounds bounds) {
	    // Get mesh origin and farthest extent (this works best with simple convex meshes)
	    Vector3 origin = uiCamera.WorldToScreenPoint(new Vector3(bounds.min.x, bounds.max.y, 0));
	    Vector3 extent = uiCamera.WorldToScreenPoint(new Vector3(bounds.max.x, bounds.min.y, 0)); 
	 
	    // Create rect in screen space and return - does not account for camera perspective
	    return new Rect(origin.x, Screen.height - origin.y, extent.x - origin.x, origin.y - extent.y);
	}
}
