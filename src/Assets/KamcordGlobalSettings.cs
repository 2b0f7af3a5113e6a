using UnityEngine;

/// <summary>
/// Has no behaviour; its Start does nothing when the component starts.
/// </summary>
public class KamcordGlobalSettings : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }
}
