/*
 * Switches two smoke trails on and off each frame from the player's bikeState. The air trail runs
 * only while pumping with all four in-air flags set, and the ground trail while pumping with the
 * back wheel grounded. Neither runs after a crash.
 */
using UnityEngine;
using PigeonCoopToolkit.Effects.Trails;

public class particleManager : MonoBehaviour {
	
	SmokeTrail airPumpTrail;
	SmokeTrail groundPumpTrail;
	
	bool shouldHaveGroundTrail;
	
	bikeState bikeState;
	
	void Start ()
	{
		airPumpTrail = GameObject.Find("Air Pump Trail").GetComponent<SmokeTrail>();
		groundPumpTrail = GameObject.Find("Ground Pump Trail").GetComponent<SmokeTrail>();
		
		bikeState = GameObject.Find("2. Player").GetComponent<bikeState>();
		
		// At graphics quality 1 the ground trail is switched off for good and the air trail is
		// given fewer points spaced further apart.
		if(PlayerPrefs.GetInt("graphicsQuality") == 1)
		{
			shouldHaveGroundTrail = false;
			groundPumpTrail.Emit = false;
			groundPumpTrail.enabled = false;
			airPumpTrail.MaxNumberOfPoints = 6;
			airPumpTrail.MinVertexDistance = 0.5f;
		}
		else
		{
			shouldHaveGroundTrail = true;
		}
	}
	
	public void Reset()
	{
		airPumpTrail.ClearSystem(false);
		
		// The ground trail is cleared only when it is in use, matching Update, which never touches
		// it otherwise.
		if(shouldHaveGroundTrail)
		{
			groundPumpTrail.ClearSystem(false);
		}
	}
	
	void Update ()
	{
		if(bikeState.isPumping && bikeState.fpInAir && bikeState.bpInAir && bikeState.fwInAir && bikeState.bwInAir && !bikeState.hasCrashed)
		{
			airPumpTrail.Emit = true;
		}
		else
		{
			airPumpTrail.Emit = false;
		}
		
		if(shouldHaveGroundTrail)
		{
			//particle trails
			if(bikeState.isPumping && !bikeState.bwInAir && !bikeState.hasCrashed )
			{
				groundPumpTrail.Emit = true;
			}
			else
			{
				groundPumpTrail.Emit = false;
			}
		}
	}
}
