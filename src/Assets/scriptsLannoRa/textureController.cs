using UnityEngine;

public class textureController : MonoBehaviour
{
    public int skyType = 1;

    void Start()
    {
        switch (skyType)
        {
            case 1:
                Material skyWoodland;
                skyWoodland = (Material)Resources.Load("woodland_sky", typeof(Material));
                GetComponent<MeshRenderer>().material = skyWoodland;
                break;
            case 2:
                Material skyCanyon;
                skyCanyon = (Material)Resources.Load("canyon_sky", typeof(Material));
                GetComponent<MeshRenderer>().material = skyCanyon;
                break;
            case 3:
                Material skyRanch;
                skyRanch = (Material)Resources.Load("ranch_sky", typeof(Material));
                GetComponent<MeshRenderer>().material = skyRanch;
                break;
            case 4:
                Material skyMountains;
                skyMountains = (Material)Resources.Load("mountain_sky_DIF", typeof(Material));
                GetComponent<MeshRenderer>().material = skyMountains;
                break;
        }
    }

    void Update()
    {

    }
}
