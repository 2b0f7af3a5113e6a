/*
 * A public entry point whose method body is empty, so calling it has no effect.
 */
using UnityEngine;

public class requestCameraRollPermission : MonoBehaviour {

    public void DisplayCameraRollPermissionMessage()
    {
    }
}
