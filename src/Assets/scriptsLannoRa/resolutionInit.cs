/*
 * A component whose Start and Update methods do nothing.
 */
using UnityEngine;

public class resolutionInit : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {

    }
}
