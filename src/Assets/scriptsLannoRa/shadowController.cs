/*
 * Keeps a projector shadow above either the HipControl object, when riderOrBike is 1, or the Bike
 * object, raised by shadowHeight. When the graphicsQuality pref is 1, the projector is turned off
 * and Enable, Disable and the follow step all do nothing.
 */
using UnityEngine;

public class shadowController : MonoBehaviour
{
    GameObject target;
    private bool shouldDisplayShadows = false;
    public float shadowHeight;
    public int riderOrBike;
    Projector proj;

    void Start()
    {
        proj = transform.GetComponent<Projector>();
        if (riderOrBike == 1)
        {
            target = GameObject.Find("HipControl");
        }
        else
        {
            target = GameObject.Find("Bike");
        }

        if (PlayerPrefs.GetInt("graphicsQuality") == 1)
        {
            shouldDisplayShadows = false;
            proj.enabled = false;
        }
        else
        {
            shouldDisplayShadows = true;
        }
    }

    public void Enable()
    {
        if (shouldDisplayShadows)
        {
            proj.enabled = true;
        }
    }

    public void Disable()
    {
        if (shouldDisplayShadows)
        {
            proj.enabled = false;
        }
    }

    /// <summary>
    /// LateUpdate runs after the other scripts' Update, so the shadow uses the target's position
    /// for this frame.
    /// </summary>
    void LateUpdate()
    {
        if (shouldDisplayShadows)
        {
            Vector3 shadowPos = new Vector3(target.transform.position.x, target.transform.position.y + shadowHeight, target.transform.position.z);
            transform.position = shadowPos;
        }
    }
}
