/*
 * Crossfades the world-select background whenever the world panel's scroll target moves to another
 * world. Update first calls UpdateTarget, which turns the spring panel's target x into a world
 * number from 1 to 4. If that world differs from the image on show, the next texture is loaded
 * into whichever texture is hidden and the alpha of the first sprite alone is tweened. Fading it
 * out reveals the second sprite, and fading it back in covers it. The displayedPanel and
 * displayedImage fields record which texture is visible and which world it shows.
 */
using UnityEngine;

public class WorldSelectBGController : MonoBehaviour {

	private GameObject background;
	private GameObject background2;
	private UITexture backgroundTexture;
	private UITexture backgroundTexture2;
	public Texture2D woodsTex;
	public Texture2D canyonTex;
	public Texture2D ranchTex;
	public Texture2D peakTex;
	private SpringPanel springPanel;
	/// <summary>
	/// 1 means the first sprite is opaque and on top, and 2 means it has faded out so the second
	/// one shows.
	/// </summary>
	private int displayedPanel = 1;
	private int currentTarget = 1;
	/// <summary>
	/// Starts equal to currentTarget, so no fade runs until the panel target moves to a different
	/// world.
	/// </summary>
	private int displayedImage = 1;

	// Use this for initialization
	void Start () {
		background = GameObject.Find("Background Sprite");
		background2 = GameObject.Find("Background Sprite 2");
		backgroundTexture = background.GetComponent<UITexture>();
		backgroundTexture2 = background2.GetComponent<UITexture>();
		springPanel = GameObject.Find("World Panel").GetComponent<SpringPanel>();
	}
	
	// Update is called once per frame
	void Update () {

		UpdateTarget();

		if ( currentTarget == 1 && displayedImage != 1 ) {
			if ( displayedPanel == 1 ) {

				// The first sprite is visible, so it fades out while the new texture goes onto the
				// second one; from and to are set so the tween always runs the full 1 to 0.
				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 0f);
				backgroundAlpha.from = 1;
				backgroundAlpha.to = 0;
				backgroundTexture2.mainTexture = woodsTex;
				displayedImage = 1;
				displayedPanel = 2;
			} else if ( displayedPanel == 2 ) {
				// The second sprite is showing, so the new texture goes onto the first one and it
				// fades back in from 0 to 1.
				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 1f);
				backgroundAlpha.from = 0;
				backgroundAlpha.to = 1;
				backgroundTexture.mainTexture = woodsTex;
				displayedImage = 1;
				displayedPanel = 1;
			}

		} else if ( currentTarget == 2 && displayedImage != 2 ) {
			if ( displayedPanel == 1 ) {

				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 0f);
				backgroundAlpha.from = 1;
				backgroundAlpha.to = 0;
				backgroundTexture2.mainTexture = canyonTex;
				displayedImage = 2;
				displayedPanel = 2;
			} else if ( displayedPanel == 2 ) {
				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 1f);
				backgroundAlpha.from = 0;
				backgroundAlpha.to = 1;
				backgroundTexture.mainTexture = canyonTex;
				displayedImage = 2;
				displayedPanel = 1;
			}
		} else if ( currentTarget == 3 && displayedImage != 3 ) {
			if ( displayedPanel == 1 ) {

				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 0f);
				backgroundAlpha.from = 1;
				backgroundAlpha.to = 0;
				backgroundTexture2.mainTexture = ranchTex;
				displayedImage = 3;
				displayedPanel = 2;
			} else if ( displayedPanel == 2 ) {
				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 1f);
				backgroundAlpha.from = 0;
				backgroundAlpha.to = 1;
				backgroundTexture.mainTexture = ranchTex;
				displayedImage = 3;
				displayedPanel = 1;
			}
		} else if ( currentTarget == 4 && displayedImage != 4 ) {
			if ( displayedPanel == 1 ) {

				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 0f);
				backgroundAlpha.from = 1;
				backgroundAlpha.to = 0;
				backgroundTexture2.mainTexture = peakTex;
				displayedImage = 4;
				displayedPanel = 2;
			} else if ( displayedPanel == 2 ) {
				TweenAlpha backgroundAlpha = TweenAlpha.Begin(background, 0.5f, 1f);
				backgroundAlpha.from = 0;
				backgroundAlpha.to = 1;
				backgroundTexture.mainTexture = peakTex;
				displayedImage = 4;
				displayedPanel = 1;
			}
		}
	}

	/// <summary>
	/// Targets are checked from the right: x = -600 fails -560 but passes -1150, giving 3; x of
	/// -1700 or less leaves currentTarget unchanged.
	/// </summary>
	private void UpdateTarget() {
		if ( springPanel.target.x > -1f ) {
			currentTarget = 1;
		} else if ( springPanel.target.x > -560f ) {
			currentTarget = 2;
		} else if ( springPanel.target.x > -1150f ) {
			currentTarget = 3;
		} else if ( springPanel.target.x > -1700f ) {
			currentTarget = 4;
		}
	}
}
