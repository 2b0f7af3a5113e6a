/*
 * At start, sets this object's mesh material to one of four sky materials loaded from Resources,
 * chosen by skyType 1 to 4. Any other value keeps the material the object already has.
 */
using UnityEngine;

public class textureController : MonoBehaviour
{
    public int skyType = 1;

    void Start()
    {
        switch (skyType)
        {
            case 1:
                GetComponent<MeshRenderer>().material = (Material)Resources.Load("woodland_sky", typeof(Material));
                break;
            case 2:
                GetComponent<MeshRenderer>().material = (Material)Resources.Load("canyon_sky", typeof(Material));
                break;
            case 3:
                GetComponent<MeshRenderer>().material = (Material)Resources.Load("ranch_sky", typeof(Material));
                break;
            case 4:
                GetComponent<MeshRenderer>().material = (Material)Resources.Load("mountain_sky_DIF", typeof(Material));
                break;
        }
    }

    void Update()
    {

    }
}
