/*
 * Picks a menu backdrop from the world-unlock flags in PlayerPrefs in Awake. It then spawns the
 * matching terrain prefab from Resources at a fixed position and replaces the scene lightmaps with
 * that terrain's far lightmap. Both steps share one type number from 1 to 4, so each terrain is
 * paired with its own lightmap.
 */
using UnityEngine;

public class menu_background_controller : MonoBehaviour {

	/// <summary>
	/// 1 woods, 2 desert/canyon, 3 ranch, 4 mountain/peak, as used by both loaders below.
	/// </summary>
	int backgroundType;
	
	Vector3 woods_bg_position;
	Vector3 canyon_bg_position;
	Vector3 ranch_bg_position;
	Vector3 peak_bg_position;
	
	void Awake () {
		
		woods_bg_position = new Vector3(-161, 73.68f, 217.7212f);
		canyon_bg_position = new Vector3(-204.4615f, 34.85f, -23.36678f);
		ranch_bg_position = new Vector3(432.4748f, -120.58f, 212.4802f);
		peak_bg_position = new Vector3(-255.949f, -4.75f, 232.672f);
				
		// The highest unlocked world wins because it is checked first. World 5 maps to type 1, the
		// same woods backdrop as having nothing unlocked.
		if(PlayerPrefs.GetInt("unlockWorld5") == 1)
		{
			backgroundType = 1;			
		}
		else if(PlayerPrefs.GetInt("unlockWorld4") == 1)
		{
			backgroundType = 4;
			
		}
		else if(PlayerPrefs.GetInt("unlockWorld3") == 1)
		{
			backgroundType = 3;
			
		}
		else if(PlayerPrefs.GetInt("unlockWorld2") == 1)
		{
			backgroundType = 2;
		}
		else
		{
			backgroundType = 1;
		}
		
		InstantiateTerrain(backgroundType);
		LoadLightmap(backgroundType);
	}

	void InstantiateTerrain(int type)
	{
		if(type == 1)
		{
			GameObject obj = Instantiate(Resources.Load("1. Woodland Background")) as GameObject;
			obj.transform.position = woods_bg_position;
		}
		else if (type == 2)
		{
			GameObject obj = Instantiate(Resources.Load("1. Desert Background")) as GameObject;
			obj.transform.position = canyon_bg_position;
		}
		else if (type == 3)
		{
			GameObject obj = Instantiate(Resources.Load("1. Ranch Background")) as GameObject;
			obj.transform.position = ranch_bg_position;
		}
		else if (type == 4)
		{
			GameObject obj = Instantiate(Resources.Load("1. Mountain Background")) as GameObject;
			obj.transform.position = peak_bg_position;
		}
	}

	void LoadLightmap( int type)
    {
        // A one-entry array replaces every lightmap in LightmapSettings, so the spawned terrain's
        // lightmap index has to be 0 to pick up this texture.
        LightmapData[] lightmapData = new LightmapData[1];
        lightmapData[0] = new LightmapData();
 
		if(type == 1)
		{
        	 lightmapData[0].lightmapFar = Resources.Load( "LightmapFar-0_woods" ) as Texture2D;
		}
		else if(type == 2)
		{
			 lightmapData[0].lightmapFar = Resources.Load( "LightmapFar-0_canyon" ) as Texture2D;
		}
		else if(type == 3)
		{
			 lightmapData[0].lightmapFar = Resources.Load( "LightmapFar-0_ranch" ) as Texture2D;
		}
		else if(type == 4)
		{
			 lightmapData[0].lightmapFar = Resources.Load( "LightmapFar-0_peak" ) as Texture2D;
		}
 
        LightmapSettings.lightmaps = lightmapData;
    }
}
