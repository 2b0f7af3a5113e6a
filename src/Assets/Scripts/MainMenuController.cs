/*
 * Drives the main menu scene: it finds its UI and camera objects by name, restores saved settings
 * and selections from PlayerPrefs, and moves between the main menu, character select, tutorial
 * select, options and credits with tweens. Start must run before anything else, since every
 * handler uses the fields it fills. Entering a sub-screen tweens the menu buttons and logo out and
 * moves the camera to a target; leaving it plays the same tweens in reverse and restarts the logo
 * bounce. The settings handlers each persist one choice, apply it, and tint the chosen button
 * orange and its siblings white.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Nearly every field is found by GameObject name in Start, so renaming a scene object breaks the
/// lookup. Colour (1, 170/255, 0) marks the selected option throughout and plain white marks the
/// others.
/// </summary>
public class MainMenuController : MonoBehaviour {

	/// <summary>
	/// Tween that slides the main menu buttons; played in reverse to hide them and forward to bring
	/// them back.
	/// </summary>
	private TweenTransform menuButtonsTweenTransform;
	/// <summary>
	/// Public, so it is assigned in the inspector rather than found in Start; hidden when not
	/// signed in or after signing out.
	/// </summary>
	public GameObject gpgsSignoutButton;
	private TweenTransform moreGamesButtonTweenTransform;
	private TweenTransform gpgsButtonTweenTransform;
	private GameObject logo;
	/// <summary>
	/// Scales the logo in and out; it is separate from logoTweenTransform, which is the looping
	/// bounce that gets switched off whenever the logo shrinks.
	/// </summary>
	private TweenScale logoScale;
	private TweenTransform logoTweenTransform;
	private TweenTransform characterSelectTweenTransform;
	private TweenTransform leftRightButtonsTransform;
	private TweenTransform backButtonTweenTransform;
	private TweenTransform tutorialBackButtonTweenTransform;
	private TweenTransform optionsBackButtonTweenTransform;
	private UIPanel tutorialsPanel;
	private TweenTransform tutorialsTween;
	private TweenTransform optionsTween;
	private TweenTransform creditsTween;
	/// <summary>
	/// Empty objects whose transforms serve as the camera tween's destination for each sub-screen;
	/// cameraTweenTransform.to is pointed at one of them before playing forward.
	/// </summary>
	private GameObject cameraCharacterSelectTweenTarget;
	private GameObject cameraTutorialTweenTarget;
	private GameObject cameraOptionsTarget;
	private TweenTransform cameraTweenTransform;
	/// <summary>
	/// True while the rider is selected in character select, false for the bike; decides what
	/// Scroll changes. It starts true, which matches the rider button being tinted in Start.
	/// </summary>
	private bool riderToggled = true;
	private UIButton riderButton;
	private UILabel riderLabel;
	private UIButton bikeButton;
	private UILabel bikeLabel;
	private ModelController modelController;
	/// <summary>
	/// Upper bounds of the 1-based choices that Scroll wraps through: bike textures 1 to 10 and
	/// rider models 1 to 6.
	/// </summary>
	private int numBikeTextures = 10;
	private int numRiderModels = 6;
	/// <summary>
	/// These defaults are replaced in Start by the saved PlayerPrefs values, which fall back to 1
	/// as well.
	/// </summary>
	private int selectedBikeTexture = 1;
	private int selectedRiderModel = 1;

	private GameObject sfxAndAudioButton;
	private GameObject sfxButton;
	private GameObject muteButton;

	private GameObject graphicsLowButton;
	private GameObject graphicsMediumButton;
	private GameObject graphicsHighButton;

	private GameObject buttonsSmallButton;
	private GameObject buttonsMediumButton;
	private GameObject buttonsLargeButton;

	private GameObject advancedGrindsOnButton;
	private GameObject advancedGrindsOffButton;

	private GameObject glitchModeOnButton;
	private GameObject glitchModeOffButton;

	private GameObject tutorialGO;
	private GameObject tutorialArrow;

	/// <summary>
	/// Set once the credits are opened from options, so DisableOptions knows to tween the credits
	/// out too.
	/// </summary>
	private bool creditsShowing = false;
	/// <summary>
	/// True from FirstPlay until the tutorial screen is first opened; keeps the tutorial button
	/// highlighted.
	/// </summary>
	private bool isFirstPlay = false;

	/// <summary>
	/// At most one of these is expected to be true at a time; LateUpdate reads them to decide what
	/// the Escape key closes.
	/// </summary>
	private bool optionsEnabled = false;
	private bool tutorialEnabled = false;
	private bool charSelectEnabled = false;

	/// <summary>
	/// False until the first LateUpdate starts the intro tween, so the intro plays exactly once.
	/// </summary>
	private bool startTweenPlayed;

	// Use this for initialization
	void Start () {
		// The keys match what Scroll writes, so the last rider and bike choices survive restarts.
		selectedBikeTexture = PlayerPrefs.GetInt("bikeModel", 1);
		selectedRiderModel = PlayerPrefs.GetInt("riderModel", 1);
		
		// Finds can return null if the scene lacks a name, and the GetComponent calls after them
		// would then throw.
		cameraCharacterSelectTweenTarget = GameObject.Find("Main Camera To");
		cameraTutorialTweenTarget = GameObject.Find("Main Camera Tutorial Select");
		cameraOptionsTarget = GameObject.Find("Main Camera Options");
		
		tutorialsTween = GameObject.Find("Tutorials").GetComponent<TweenTransform>();
		tutorialsPanel = GameObject.Find("Tutorial Panel").GetComponent<UIPanel>();
		optionsTween = GameObject.Find("Options").GetComponent<TweenTransform>();
		creditsTween = GameObject.Find("Credits").GetComponent<TweenTransform>();
		menuButtonsTweenTransform = GameObject.Find("Menu Buttons").GetComponent<TweenTransform>();
		moreGamesButtonTweenTransform = GameObject.Find("More Games Button").GetComponent<TweenTransform>();
		gpgsButtonTweenTransform = GameObject.Find("GPGS Buttons").GetComponent<TweenTransform>();
		
		
		// Hides the "GameCircle" child of the sign-in buttons group every time the menu loads.
		gpgsButtonTweenTransform.transform.FindChild("GameCircle").gameObject.SetActive(false);
		
		logo = GameObject.Find("Logo");
		logoScale = GameObject.Find("Logo").GetComponent<TweenScale>();
		logoTweenTransform = GameObject.Find("Logo").GetComponent<TweenTransform>();
		
		characterSelectTweenTransform = GameObject.Find("Toggle buttons").GetComponent<TweenTransform>();
		leftRightButtonsTransform = GameObject.Find("Scroll buttons").GetComponent<TweenTransform>();
		backButtonTweenTransform = GameObject.Find("menuButtonWrapper").GetComponent<TweenTransform>();
		tutorialBackButtonTweenTransform = GameObject.Find("Tutorial menuButtonWrapper").GetComponent<TweenTransform>();
		optionsBackButtonTweenTransform = GameObject.Find("Options menuButtonWrapper").GetComponent<TweenTransform>();
		cameraTweenTransform = GameObject.Find("Main Camera").GetComponent<TweenTransform>();
		bikeButton = GameObject.Find("Bike button").GetComponent<UIButton>();
		bikeLabel = GameObject.Find("Bike button").GetComponent<UILabel>();
		riderButton = GameObject.Find("Rider Button").GetComponent<UIButton>();
		riderLabel = GameObject.Find("Rider Button").GetComponent<UILabel>();
		modelController = GameObject.Find("Rider Model").GetComponent<ModelController>();
		
		tutorialGO = GameObject.Find("Tutorial Button");
		tutorialArrow = GameObject.Find("Tutorial Arrow");
		
		// The rider button starts tinted because riderToggled starts true.
		riderButton.defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		riderButton.hover = new Color(1f, 170f/255.0f, 0f, 1f);
		riderButton.pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		
		// Audio settings
		sfxAndAudioButton = GameObject.Find("Audio - SFX and SOUND");
		sfxButton = GameObject.Find("Audio - SFX");
		muteButton = GameObject.Find("Audio - MUTE");
		
		// Restores the audio mode from three exclusive keys; GetInt without a default returns 0
		// for a missing key, so a first launch falls through to full sound. The Pressed handlers
		// are reused here, so they write the same keys back and apply the volumes.
		if(PlayerPrefs.GetInt("sfxAndAudioToggled") == 1)
		{
			SFXAndAudioPressed();
		}
		else if(PlayerPrefs.GetInt("sfxToggled") == 1)
		{
			SFXPressed();
		}
		else if(PlayerPrefs.GetInt("muteToggled") == 1)
		{
			MutePressed();
		}
		else
		{
			SFXAndAudioPressed();
		}
		
		// Advanced grinds on / off
		advancedGrindsOnButton = GameObject.Find("Grinds - ON");
		advancedGrindsOffButton = GameObject.Find("Grinds - OFF");
		
		glitchModeOnButton = GameObject.Find("Glitch - ON");
		glitchModeOffButton = GameObject.Find("Glitch - OFF");
		
		// Locked features have both buttons disabled and their saved enabled flag forced to 0, so
		// a stale 1 cannot stay active while locked.
		if(PlayerPrefs.GetInt("advancedGrindsUnlocked") == 1)
		{
			if(PlayerPrefs.GetInt("advancedGrindsEnabled") == 1)
			{
				AdvancedGrindsOnPressed();
			}
			else
			{
				AdvancedGrindsOffPressed();
			}
		}
		else
		{
			advancedGrindsOnButton.GetComponent<UIButton>().isEnabled = false;
			advancedGrindsOffButton.GetComponent<UIButton>().isEnabled = false;
			
			PlayerPrefs.SetInt("advancedGrindsEnabled", 0);
		}
		
		if(PlayerPrefs.GetInt("glitchModeUnlocked") == 1)
		{
			if(PlayerPrefs.GetInt("glitchModeEnabled") == 1)
			{
				GlitchModeOnPressed();
			}
			else
			{
				GlitchModeOffPressed();
			}
		}
		else
		{
			glitchModeOnButton.GetComponent<UIButton>().isEnabled = false;
			glitchModeOffButton.GetComponent<UIButton>().isEnabled = false;
			
			PlayerPrefs.SetInt("glitchModeEnabled", 0);
		}
		
		// Graphics settings
		graphicsLowButton = GameObject.Find("Graphics - LOW");
		graphicsMediumButton = GameObject.Find("Graphics - MEDIUM");
		graphicsHighButton = GameObject.Find("Graphics - HIGH");
		
		// Each GraphicsQuality method only changes resolution when the stored value differs, so
		// restoring 1, 2 or 3 here leaves the resolution alone. With no saved value (0),
		// GraphicsQualityHigh sees 0 ≠ 3, sets the full resolution and saves 3.
		if(PlayerPrefs.GetInt("graphicsQuality") == 1)
		{
			GraphicsQualityLow();			
		}
		else if(PlayerPrefs.GetInt("graphicsQuality") == 2)
		{
			GraphicsQualityMedium();
		}
		else if(PlayerPrefs.GetInt("graphicsQuality") == 3)
		{
			GraphicsQualityHigh();
		}
		else
		{
			GraphicsQualityHigh();
		}
		
		buttonsSmallButton = GameObject.Find("Button Size - SMALL");
		buttonsMediumButton = GameObject.Find("Button Size - MEDIUM");
		buttonsLargeButton = GameObject.Find("Button Size - LARGE");
		
		// With no saved button size, the size is chosen from the screen's width in pixels divided
		// by its vertical DPI, which approximates width in inches, and then saved by the chosen
		// method.
		if(PlayerPrefs.GetInt("buttonSize") == 1)
		{
			ButtonSizeSmall();
		}
		else if(PlayerPrefs.GetInt("buttonSize") == 2)
		{
			ButtonSizeMedium();
		}
		else if(PlayerPrefs.GetInt("buttonSize") == 3)
		{
			ButtonSizeLarge();
		}
		else
		{
			Debug.Log("PHYSICAL SCREEN WIDTH: " + DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.YDPI);
			
			// Example: 1280 pixels at 160 DPI gives 8, above 7, so small buttons; 1920 at 320
			// gives 6, medium; 720 at 320 gives 2.25, large.
			if(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.YDPI > 7)
			{
				ButtonSizeSmall();
			}
			else if(DisplayMetricsAndroid.WidthPixels / DisplayMetricsAndroid.YDPI > 4.5)
			{
				ButtonSizeMedium();
			}
			else
			{
				ButtonSizeLarge();
			}
		}
		
		// Until hasPlayedBefore is 1, the tutorial button is highlighted; EnableTutorialSelect is
		// what writes that key.
		if(PlayerPrefs.GetInt("hasPlayedBefore") != 1)
		{
			FirstPlay();
		}
	}
	
	/// <summary>
	/// Runs after all Update calls each frame: it starts the intro once and handles Escape as a
	/// back button.
	/// </summary>
	void LateUpdate()
	{
		if(!startTweenPlayed)
		{
			// Shrinks the logo to near zero so it does not appear at full size before its scale
			// tween starts.
			logo.transform.localScale = new Vector3(0.0001f, 0.0001f, 0.0001f);
			// StartCoroutine runs TweenInEndOfFirstFrame up to its first yield right away, which
			// sets startTweenPlayed before the next LateUpdate, so this branch runs only once.
			StartCoroutine("TweenInEndOfFirstFrame");
		}
		
		// Options is checked first, then tutorial, then character select, so one Escape press
		// closes only one screen.
		if(Input.GetKeyUp(KeyCode.Escape) && optionsEnabled)
		{
			DisableOptions();
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && tutorialEnabled)
		{
			DisableTutorialSelect();
		}
		else if(Input.GetKeyUp(KeyCode.Escape) && charSelectEnabled)
		{
			DisableCharacterSelect();
		}
	}
	
	/// <summary>
	/// Waits one frame and then to the end of the next frame before enabling the logo scale and
	/// menu button tweens, so they start from the first drawn state. After that the logo bounce is
	/// enabled 0.5 seconds later.
	/// </summary>
	System.Collections.IEnumerator TweenInEndOfFirstFrame()
	{
		startTweenPlayed = true;
		
		yield return null;
		
		yield return new WaitForEndOfFrame();
		
		logoScale.enabled = true;
		menuButtonsTweenTransform.enabled = true;
		
		StartCoroutine("EnableLogoBounce");
	}
	
	/// <summary>
	/// Highlights the tutorial button in orange, starts its pulsing scale tween and shows an
	/// animated arrow pointing at it; DisableFirstPlay undoes each of these.
	/// </summary>
	void FirstPlay()
	{
		isFirstPlay = true;
		
		tutorialGO.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f);
		tutorialGO.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f);
		// Pressed is a deeper orange (64/255 green), so presses still show against the orange
		// default.
		tutorialGO.GetComponent<UIButton>().pressed = new Color(1f, 64f/255.0f, 0f);
		tutorialGO.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f);
		
		tutorialGO.GetComponent<TweenScale>().enabled = true;
		
		tutorialArrow.GetComponent<TweenTransform>().enabled = true;
		tutorialArrow.GetComponent<UISprite>().enabled = true;
	}
	
	/// <summary>
	/// Clears the flag at once but waits 0.5 seconds before restoring the white colours, stopping
	/// the pulse and hiding the arrow, while the menu is already tweening away.
	/// </summary>
	System.Collections.IEnumerator DisableFirstPlay()
	{
		isFirstPlay = false;
		
		yield return new WaitForSeconds(0.5f);
		
		tutorialGO.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f);
		tutorialGO.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f);
		// White button whose pressed tint is the usual orange, like the other plain buttons.
		tutorialGO.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f);
		tutorialGO.GetComponent<UILabel>().color = new Color(1f, 1f, 1f);
		
		tutorialGO.GetComponent<TweenScale>().enabled = false;
		
		tutorialArrow.GetComponent<TweenTransform>().enabled = false;
		tutorialArrow.GetComponent<UISprite>().enabled = false;
	}
	
	/// <summary>
	/// Direction codes for Scroll: 1 steps back, 2 steps forward.
	/// </summary>
	public void ScrollLeft()
	{
		Scroll(1);
	}
	
	public void ScrollRight()
	{
		Scroll(2);
	}
	
	/// <summary>
	/// Steps the rider model or bike texture index with wrap-around, pushes it to the
	/// ModelController and saves it. Example: with 6 rider models, 6 forward becomes 1 and 1 back
	/// becomes 6; 3 forward becomes 4. Any other direction value leaves the index unchanged, but it
	/// is still reapplied and saved.
	/// </summary>
	public void Scroll(int direction)
	{
		if(riderToggled)
		{
			if(selectedRiderModel == numRiderModels && direction == 2)
			{
				selectedRiderModel = 1;
			}
			else if(selectedRiderModel == 1 && direction == 1)
			{
				selectedRiderModel = numRiderModels;
			}
			else if(direction == 2)
			{
				selectedRiderModel++;
			}
			else if(direction == 1)
			{
				selectedRiderModel--;
			}
			
			// The model controller reads modelType inside UpdateModel, so the field has to be set
			// first.
			modelController.modelType = selectedRiderModel;
			modelController.UpdateModel();
			
			PlayerPrefs.SetInt("riderModel", selectedRiderModel);
		}
		else if(!riderToggled)
		{
			if(selectedBikeTexture == numBikeTextures && direction == 2)
			{
				selectedBikeTexture = 1;
			}
			else if(selectedBikeTexture == 1 && direction == 1)
			{
				selectedBikeTexture = numBikeTextures;
			}
			else if(direction == 2)
			{
				selectedBikeTexture++;
			}
			else if(direction == 1)
			{
				selectedBikeTexture--;
			}
			
			// Likewise bikeType has to be set before UpdateBikeTexture reads it.
			modelController.bikeType = selectedBikeTexture;
			modelController.UpdateBikeTexture();
			
			PlayerPrefs.SetInt("bikeModel", selectedBikeTexture);
		}
	}
	
	/// <summary>
	/// Opens character select: menu buttons, more games and sign-in buttons tween out at once over
	/// 0.5 seconds, the logo stops bouncing and shrinks, then the selection toggles, scroll arrows
	/// and back button tween in while the camera moves to its character target.
	/// </summary>
	public void EnableCharacterSelect()
	{
		charSelectEnabled = true;
		menuButtonsTweenTransform.delay = 0;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayReverse();
		
		moreGamesButtonTweenTransform.delay = 0;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayReverse();
		
		gpgsButtonTweenTransform.delay = 0;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayReverse();
		
		// The bounce tween is disabled first so it does not fight the logo's shrink.
		logoTweenTransform.enabled = false;
		// The logo shrink takes 0.1 + 0.2 = 0.3 seconds, well inside the 0.9-second wait in
		// DisableLogo that then hides its sprite.
		logoScale.delay = 0.1f;
		logoScale.duration = 0.2f;
		
		logoScale.PlayReverse();
		
		StartCoroutine("DisableLogo");
		
		characterSelectTweenTransform.enabled = true;
		leftRightButtonsTransform.enabled = true;
		characterSelectTweenTransform.PlayForward();
		leftRightButtonsTransform.PlayForward();
		
		backButtonTweenTransform.enabled = true;
		backButtonTweenTransform.PlayForward();
		
		// The camera tween is shared by all three sub-screens, so its target is reassigned before
		// each forward play; reverse play returns it to its start.
		cameraTweenTransform.to = cameraCharacterSelectTweenTarget.transform;
		cameraTweenTransform.duration = 0.6f;
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.enabled = true;
		cameraTweenTransform.PlayForward();
	}
	
	/// <summary>
	/// Reverses EnableCharacterSelect with staggered delays: menu buttons at 0.2 seconds, more
	/// games and sign-in at 0.25, and logo growth at 0.3, so the elements return in sequence.
	/// </summary>
	public void DisableCharacterSelect()
	{
		charSelectEnabled = false;

		menuButtonsTweenTransform.delay = 0.2f;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayForward();
		
		moreGamesButtonTweenTransform.delay = 0.25f;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayForward();
		
		gpgsButtonTweenTransform.delay = 0.25f;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayForward();
		
		logoTweenTransform.enabled = false;
		// Shows the logo sprite hidden by DisableLogo again by copying this component's own
		// enabled flag, which is true while this handler runs.
		logoScale.gameObject.GetComponent<UISprite>().enabled = enabled;
		logoScale.delay = 0.3f;
		logoScale.duration = 0.5f;
		logoScale.PlayForward();
		
		characterSelectTweenTransform.PlayReverse();
		leftRightButtonsTransform.PlayReverse();
		backButtonTweenTransform.PlayReverse();
		
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.PlayReverse();
		
		// Brings the bounce back after 0.5 seconds, once the logo has grown back in.
		StartCoroutine("EnableLogoBounce");
	}
	
	/// <summary>
	/// Same sequence as EnableCharacterSelect but shows the tutorial list and its back button and
	/// aims the camera at the tutorial target; on first play it also records that the game has been
	/// played and clears the first-play highlight.
	/// </summary>
	public void EnableTutorialSelect()
	{
		tutorialEnabled = true;

		if(isFirstPlay)
		{
			// Saving the key here means FirstPlay is not called again on the next Start.
			PlayerPrefs.SetInt("hasPlayedBefore", 1);
			StartCoroutine("DisableFirstPlay");
		}
		
		// The tutorial panel is switched on before its content tweens in after a 0.3-second delay.
		tutorialsPanel.enabled = true;
		
		menuButtonsTweenTransform.delay = 0;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayReverse();
		
		moreGamesButtonTweenTransform.delay = 0;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayReverse();
		
		gpgsButtonTweenTransform.delay = 0;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayReverse();
		
		logoTweenTransform.enabled = false;
		logoScale.delay = 0.1f;
		logoScale.duration = 0.2f;
		
		logoScale.PlayReverse();
		
		StartCoroutine("DisableLogo");
		
		tutorialBackButtonTweenTransform.enabled = true;
		tutorialBackButtonTweenTransform.PlayForward();
		
		tutorialsTween.delay = 0.3f;
		tutorialsTween.enabled = true;
		tutorialsTween.PlayForward();
		
		cameraTweenTransform.to = cameraTutorialTweenTarget.transform;
		cameraTweenTransform.duration = 0.6f;
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.enabled = true;
		cameraTweenTransform.PlayForward();
	}
	
	/// <summary>
	/// Mirrors DisableCharacterSelect for the tutorial screen; the tutorial list tweens out after
	/// 0.2 seconds.
	/// </summary>
	public void DisableTutorialSelect()
	{
		tutorialEnabled = false;

		menuButtonsTweenTransform.delay = 0.2f;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayForward();
		
		moreGamesButtonTweenTransform.delay = 0.25f;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayForward();
		
		gpgsButtonTweenTransform.delay = 0.25f;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayForward();
		
		logoTweenTransform.enabled = false;
		logoScale.gameObject.GetComponent<UISprite>().enabled = enabled;
		logoScale.delay = 0.3f;
		logoScale.duration = 0.5f;
		logoScale.PlayForward();
		
		tutorialBackButtonTweenTransform.PlayReverse();
		
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.PlayReverse();
		
		StartCoroutine("EnableLogoBounce");
		
		tutorialsTween.delay = 0.2f;
		tutorialsTween.PlayReverse();
	}
	
	/// <summary>
	/// Opens options in the same way as the other screens, aiming the camera at the options target
	/// and bringing the options group in after a 0.3-second delay.
	/// </summary>
	public void EnableOptions()
	{
		tutorialsPanel.enabled = true;
		
		optionsEnabled = true;

		menuButtonsTweenTransform.delay = 0;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayReverse();

		// The sign-out button is hidden when the Play Games session is not signed in, so it only
		// appears for a signed-in player.
		if(!PlayGameServices.isSignedIn())
		{
			gpgsSignoutButton.SetActive(false);
		}
		
		moreGamesButtonTweenTransform.delay = 0;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayReverse();
		
		gpgsButtonTweenTransform.delay = 0;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayReverse();
		
		logoTweenTransform.enabled = false;
		logoScale.delay = 0.1f;
		logoScale.duration = 0.2f;
		
		logoScale.PlayReverse();
		
		StartCoroutine("DisableLogo");
		
		optionsBackButtonTweenTransform.enabled = true;
		optionsBackButtonTweenTransform.PlayForward();
		
		optionsTween.delay = 0.3f;
		optionsTween.enabled = true;
		optionsTween.PlayForward();
		
		cameraTweenTransform.to = cameraOptionsTarget.transform;
		cameraTweenTransform.duration = 0.6f;
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.enabled = true;
		cameraTweenTransform.PlayForward();
	}
	
	/// <summary>
	/// Closes options in the same way as the other screens; if credits were opened from options,
	/// the credits tween out as well, and the options group reverses after 0.2 seconds.
	/// </summary>
	public void DisableOptions()
	{
		optionsEnabled = false;

		menuButtonsTweenTransform.delay = 0.2f;
		menuButtonsTweenTransform.duration = 0.5f;
		menuButtonsTweenTransform.PlayForward();
		
		moreGamesButtonTweenTransform.delay = 0.25f;
		moreGamesButtonTweenTransform.duration = 0.5f;
		moreGamesButtonTweenTransform.PlayForward();
		
		gpgsButtonTweenTransform.delay = 0.25f;
		gpgsButtonTweenTransform.duration = 0.5f;
		gpgsButtonTweenTransform.PlayForward();
		
		logoTweenTransform.enabled = false;
		logoScale.gameObject.GetComponent<UISprite>().enabled = enabled;
		logoScale.delay = 0.3f;
		logoScale.duration = 0.5f;
		logoScale.PlayForward();
		
		if(creditsShowing)
		{
			creditsTween.PlayReverse();
			optionsBackButtonTweenTransform.PlayReverse();
		}
		else
		{
			optionsBackButtonTweenTransform.PlayReverse();
		}
		
		cameraTweenTransform.delay = 0.1f;
		cameraTweenTransform.PlayReverse();
		
		StartCoroutine("EnableLogoBounce");
		
		optionsTween.delay = 0.2f;
		optionsTween.PlayReverse();
	}
	
	/// <summary>
	/// Delay before re-enabling the idle bounce, so it starts after the logo has grown back in.
	/// </summary>
	IEnumerator EnableLogoBounce()
	{
		yield return new WaitForSeconds(0.5f);
		
		logoTweenTransform.enabled = true;
	}
	
	/// <summary>
	/// Hides the logo sprite after 0.9 seconds, once its shrink tween has finished.
	/// </summary>
	IEnumerator DisableLogo()
	{
		yield return new WaitForSeconds(0.9f);
		
		logoScale.gameObject.GetComponent<UISprite>().enabled = false;
	}
	
	/// <summary>
	/// Selects the rider for scrolling and swaps the highlight from the bike button; it returns
	/// early if the rider is already selected, so repeated presses do nothing.
	/// </summary>
	public void RiderButtonPressed()
	{
		if(riderToggled)
		{
			return;
		}
		
		riderToggled = true;
		
		riderButton.defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		riderButton.hover = new Color(1f, 170f/255.0f, 0f, 1f);
		riderButton.pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		riderLabel.color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		bikeButton.defaultColor = new Color(1f, 1f, 1f, 1f);
		bikeButton.hover = new Color(1f, 1f, 1f, 1f);
		bikeButton.pressed = new Color(1f, 1f, 1f, 1f);
		bikeLabel.color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Counterpart of RiderButtonPressed: selects the bike for scrolling and moves the highlight to
	/// the bike button.
	/// </summary>
	public void BikeButtonPressed()
	{
		if(!riderToggled)
		{
			return;
		}
		
		riderToggled = false;
		
		bikeButton.defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		bikeButton.hover = new Color(1f, 170f/255.0f, 0f, 1f);
		bikeButton.pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		bikeLabel.color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		riderButton.defaultColor = new Color(1f, 1f, 1f, 1f);
		riderButton.hover = new Color(1f, 1f, 1f, 1f);
		riderButton.pressed = new Color(1f, 1f, 1f, 1f);
		riderLabel.color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Full-sound mode: records this mode and clears the other two keys, so exactly one audio key
	/// is 1. It fades menu music in only if it is not already playing, restarts the level ambience
	/// and sets both the NGUI and listener volumes to 1.
	/// </summary>
	public void SFXAndAudioPressed()
	{
		PlayerPrefs.SetInt("sfxAndAudioToggled", 1);
		PlayerPrefs.SetInt("sfxToggled", 0);
		PlayerPrefs.SetInt("muteToggled", 0);

		sfxAndAudioButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxAndAudioButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		sfxButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		muteButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		if(!MusicManager.Instance.menuMusicIsPlaying)
		{
			MusicManager.Instance.FadeInMenuMusic();
		}
		
		// Looked up on each call instead of being cached; the cast result is used directly, so a
		// LevelMusicController must exist in the scene.
		var levelMusicController = (LevelMusicController)FindObjectOfType(typeof(LevelMusicController));
		levelMusicController.StartAmbience();
		
		NGUITools.soundVolume = 1;
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Effects-only mode: the menu music stops immediately, but ambience plays and both volumes
	/// stay at 1.
	/// </summary>
	public void SFXPressed()
	{
		PlayerPrefs.SetInt("sfxAndAudioToggled", 0);
		PlayerPrefs.SetInt("sfxToggled", 1);
		PlayerPrefs.SetInt("muteToggled", 0);
		
		sfxButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		sfxButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		sfxAndAudioButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		muteButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		muteButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		MusicManager.Instance.StopMenuMusicImmediate();
		
		var levelMusicController = (LevelMusicController)FindObjectOfType(typeof(LevelMusicController));
		levelMusicController.StartAmbience();
		
		NGUITools.soundVolume = 1;
		AudioListener.volume = 1;
	}
	
	/// <summary>
	/// Mute mode: the menu music stops, the listener volume and NGUI sound volume go to 0, and the
	/// level ambience is stopped.
	/// </summary>
	public void MutePressed()
	{
		PlayerPrefs.SetInt("sfxAndAudioToggled", 0);
		PlayerPrefs.SetInt("sfxToggled", 0);
		PlayerPrefs.SetInt("muteToggled", 1);
		
		muteButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		muteButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		muteButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		muteButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		sfxAndAudioButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		sfxAndAudioButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		sfxButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		sfxButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		MusicManager.Instance.StopMenuMusicImmediate();
		AudioListener.volume = 0;
		NGUITools.soundVolume = 0;
		
		var levelMusicController = (LevelMusicController)FindObjectOfType(typeof(LevelMusicController));
		levelMusicController.StopAmbience();
	}
	
	/// <summary>
	/// Only saves the preference and updates the highlight; gameplay reads advancedGrindsEnabled
	/// elsewhere. Start calls it only when the feature is unlocked.
	/// </summary>
	public void AdvancedGrindsOnPressed()
	{
		PlayerPrefs.SetInt("advancedGrindsEnabled", 1);
		
		advancedGrindsOnButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOnButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOnButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOnButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		advancedGrindsOffButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOffButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOffButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOffButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Counterpart of AdvancedGrindsOnPressed, saving 0 and highlighting the off button.
	/// </summary>
	public void AdvancedGrindsOffPressed()
	{
		PlayerPrefs.SetInt("advancedGrindsEnabled", 0);
		
		advancedGrindsOffButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOffButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOffButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		advancedGrindsOffButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		advancedGrindsOnButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOnButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOnButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		advancedGrindsOnButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Same pattern as the grinds toggle, for glitchModeEnabled.
	/// </summary>
	public void GlitchModeOnPressed()
	{
		PlayerPrefs.SetInt("glitchModeEnabled", 1);
		
		glitchModeOnButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOnButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOnButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOnButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		glitchModeOffButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		glitchModeOffButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		glitchModeOffButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		glitchModeOffButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Counterpart of GlitchModeOnPressed, saving 0 and highlighting the off button.
	/// </summary>
	public void GlitchModeOffPressed()
	{
		PlayerPrefs.SetInt("glitchModeEnabled", 0);
		
		glitchModeOffButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOffButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOffButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		glitchModeOffButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		glitchModeOnButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		glitchModeOnButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		glitchModeOnButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		glitchModeOnButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Low quality renders at 60% of the device's real resolution, truncated to whole pixels.
	/// Example: 1920×1080 becomes 1152×648. The resolution is changed only when switching from
	/// another level.
	/// </summary>
	public void GraphicsQualityLow()
	{
		if(PlayerPrefs.GetInt("graphicsQuality") != 1)
		{
			// The base size comes from GameManager rather than Screen, which would already be
			// scaled down after an earlier change.
			Screen.SetResolution((int)(GameManager.Instance.actualScreenWidth * 0.6f), (int)(GameManager.Instance.actualScreenHeight * 0.6f), true);
		}
		
		PlayerPrefs.SetInt("graphicsQuality", 1);
		
		graphicsLowButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsLowButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsLowButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsLowButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		graphicsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		graphicsHighButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Medium quality uses 80% of the real resolution; for example 1920×1080 becomes 1536×864.
	/// </summary>
	public void GraphicsQualityMedium()
	{
		if(PlayerPrefs.GetInt("graphicsQuality") != 2)
		{
			Screen.SetResolution((int)(GameManager.Instance.actualScreenWidth * 0.8f), (int)(GameManager.Instance.actualScreenHeight * 0.8f), true);
		}
		
		PlayerPrefs.SetInt("graphicsQuality", 2);
		
		graphicsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsMediumButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		graphicsLowButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		graphicsHighButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsHighButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// High quality restores the full real resolution from GameManager.
	/// </summary>
	public void GraphicsQualityHigh()
	{
		if(PlayerPrefs.GetInt("graphicsQuality") != 3)
		{
			Screen.SetResolution(GameManager.Instance.actualScreenWidth, GameManager.Instance.actualScreenHeight, true);
		}
		
		PlayerPrefs.SetInt("graphicsQuality", 3);
		
		graphicsHighButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsHighButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsHighButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		graphicsHighButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		graphicsLowButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsLowButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		graphicsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		graphicsMediumButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Only saves the button size and highlights it; the size is applied by whatever reads
	/// buttonSize.
	/// </summary>
	public void ButtonSizeSmall()
	{
		PlayerPrefs.SetInt("buttonSize", 1);
		
		buttonsSmallButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsSmallButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		buttonsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		buttonsLargeButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Stores 2 for medium; Start maps saved values 1, 2 and 3 back to these three methods.
	/// </summary>
	public void ButtonSizeMedium()
	{
		PlayerPrefs.SetInt("buttonSize", 2);
		
		buttonsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsMediumButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		buttonsSmallButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		buttonsLargeButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsLargeButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Stores 3 for large, the size Start picks for screens about 4.5 inches wide or less.
	/// </summary>
	public void ButtonSizeLarge()
	{
		PlayerPrefs.SetInt("buttonSize", 3);
		
		buttonsLargeButton.GetComponent<UIButton>().defaultColor = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().hover = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsLargeButton.GetComponent<UIButton>().pressed = new Color(1f, 170f/255.0f, 0f, 1f);
		buttonsLargeButton.GetComponent<UILabel>().color = new Color(1f, 170f/255.0f, 0f, 1f);
		
		buttonsSmallButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsSmallButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
		
		buttonsMediumButton.GetComponent<UIButton>().defaultColor = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().hover = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UIButton>().pressed = new Color(1f, 1f, 1f, 1f);
		buttonsMediumButton.GetComponent<UILabel>().color = new Color(1f, 1f, 1f, 1f);
	}
	
	/// <summary>
	/// Opened from options: the options group tweens out and the credits tween in after 0.3
	/// seconds, and the flag lets DisableOptions dismiss the credits as well.
	/// </summary>
	public void ReadCreditsPressed()
	{
		creditsShowing = true;
		
		optionsTween.PlayReverse();
		
		creditsTween.delay = 0.3f;
		creditsTween.PlayForward();
	}
	
	/// <summary>
	/// Signs out of Play Games and hides the button, since there is no longer a session to end.
	/// </summary>
	public void GPGSSignOutPressed()
	{
		PlayGameServices.signOut();
		gpgsSignoutButton.SetActive(false);
	}
	
	/// <summary>
	/// These credit handlers each open a fixed web page in the system browser.
	/// </summary>
	public void OnClickZalmevel()
	{
		Application.OpenURL("http://www.publisher.example/");
	}

	public void OnClickLanbeVik()
	{
		Application.OpenURL("http://composer.example/");
	}

	public void OnClickElriLio()
	{
		Application.OpenURL("http://artist-one.example/");
	}

	public void OnClickBridaNia()
	{
		Application.OpenURL("http://www.artist-two.example/");
	}
	
	public void OnClickCyroNo()
	{
		Application.OpenURL("http://www.designer.example/");
	}
	
	public void OnClickBraroRel()
	{
		Application.OpenURL("http://portfolio.example/illustrator");
	}
	
	/// <summary>
	/// Both of these handlers have empty bodies, so clicking them does nothing.
	/// </summary>
	public void OnClickBriveTo()
	{
	}
	
	public void OnClickGarlaVex()
	{
	}
}
