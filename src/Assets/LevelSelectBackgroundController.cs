/*
 * Cross-fades the level-select background between four world textures using two sprites.
 * UpdateTarget records the wanted world, and each Update compares it with the world on screen. On
 * a mismatch it either loads the new texture into the second sprite and fades the first out, or
 * loads it into the first sprite and fades that back in, then flips which sprite is showing. The
 * chosen world is written to GameManager, and Start reads it from there to restore it.
 */
using UnityEngine;

public class LevelSelectBackgroundController : MonoBehaviour
{
	GameObject background;
	GameObject background2;

    private UITexture backgroundTexture;
    private UITexture backgroundTexture2;

	public Texture2D woodsTex;
	public Texture2D canyonTex;
	public Texture2D ranchTex;
	public Texture2D peakTex;

    /// <summary>
    /// Holds 1 while the first sprite is at full alpha and 2 after it has faded to zero; every
    /// switch flips it.
    /// </summary>
    int displayedPanel = 1;
    int currentTarget = 1;
    /// <summary>
    /// The world now on screen; it starts at 1, so a saved world of 1 changes nothing and the first
    /// sprite keeps its scene texture.
    /// </summary>
    int displayedImage = 1;
    bool firstChange = true;

	void Start ()
	{
        background = GameObject.Find("Background Sprite");
        background2 = GameObject.Find("Background Sprite 2");
        
        backgroundTexture = background.GetComponent<UITexture>();
        backgroundTexture2 = background2.GetComponent<UITexture>();
        
        currentTarget = GameManager.Instance.LevelSelectBackgroundType;
        
        UpdateTarget(currentTarget);

	}

	void Update ()
	{
        float fadeIn = 0;

        // Cleared on the very first frame whether or not a switch happens, so only a switch made
        // on that frame is instant; later switches take half a second.
        if (firstChange)
        {
            fadeIn = 0;
            firstChange = false;
        }
        else
        {
            fadeIn = .50f;
        }
        
        if (currentTarget == 1 && displayedImage != 1)
        {            
            if (displayedPanel == 1)
            {
                GameManager.Instance.LevelSelectBackgroundType = 1;
                // From and to are set after Begin so the fade always runs the full range rather
                // than starting from the sprite's current alpha.
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 0);
                tween.from = 1;
                tween.to = 0;
                // The new texture goes to the second sprite, which the first sprite uncovers as it
                // fades out.
                backgroundTexture2.mainTexture = woodsTex;
                displayedImage = 1;
                displayedPanel = 2;
            }
            else if (displayedPanel == 2)
            {
                GameManager.Instance.LevelSelectBackgroundType = 1;
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 1);
                tween.from = 0;
                tween.to = 1;
                backgroundTexture.mainTexture = woodsTex;
                displayedImage = 1;
                displayedPanel = 1;
            }
        }
        
        else if (currentTarget == 2 && displayedImage != 2)
        {
            if (displayedPanel == 1)
            {
                GameManager.Instance.LevelSelectBackgroundType = 2;
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 0);
                tween.from = 1;
                tween.to = 0;
                backgroundTexture2.mainTexture = canyonTex;
                displayedImage = 2;
                displayedPanel = 2;
            }
            else if (displayedPanel == 2)
            {
                GameManager.Instance.LevelSelectBackgroundType = 2;
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 1);
                tween.from = 0;
                tween.to = 1;
                backgroundTexture.mainTexture = canyonTex;
                displayedImage = 2;
                displayedPanel = 1;
            }
        }
        
        else if (currentTarget == 3 && displayedImage != 3)
        {
            if (displayedPanel == 1)
            {
                GameManager.Instance.LevelSelectBackgroundType = 3;
                TweenAlpha tween = TweenAlpha.Begin (background, fadeIn, 0);
                tween.from = 1;
                tween.to = 0;
                backgroundTexture2.mainTexture = ranchTex;
                displayedImage = 3;
                displayedPanel = 2;
            }
            else if (displayedPanel == 2)
            {
                // Example: switching from canyon to ranch with displayedPanel at 2 puts ranchTex
                // on the first sprite, fades it from 0 to 1, and sets displayedPanel to 1.
                GameManager.Instance.LevelSelectBackgroundType = 3;
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 1);
                tween.from = 0;
                tween.to = 1;
                backgroundTexture.mainTexture = ranchTex;
                displayedImage = 3;
                displayedPanel = 1;
            }
        }
        
        else if (currentTarget == 4 && displayedImage != 4)
        {
            if (displayedPanel == 1)
            {
                GameManager.Instance.LevelSelectBackgroundType = 4;
                TweenAlpha tween = TweenAlpha.Begin (background, fadeIn, 0);
                tween.from = 1;
                tween.to = 0;
                backgroundTexture2.mainTexture = peakTex;
                displayedImage = 4;
                displayedPanel = 2;
            }
            else if (displayedPanel == 2)
            {
                GameManager.Instance.LevelSelectBackgroundType = 4;
                TweenAlpha tween = TweenAlpha.Begin(background, fadeIn, 1);
                tween.from = 0;
                tween.to = 1;
                backgroundTexture.mainTexture = peakTex;
                displayedImage = 4;
                displayedPanel = 1;
            }
        }
	}

	/// <summary>
	/// Only values 1 to 4 have a branch in Update, so any other value leaves the background as it
	/// is; the switch itself happens on the next Update.
	/// </summary>
	public void UpdateTarget (int world)
	{
        currentTarget = world;
	}
}
