// Stand-in for NGUI 3.x (Tasharen), own code written from how src/ calls it: the UI camera's touch state and NGUITools.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public enum ClickNotification
    {
        None,
        Always,
        BasedOnDelta,
    }

    public class MouseOrTouch
    {
        // Set to None (e.g. by an OnDrag handler) to cancel the click of this touch.
        public ClickNotification clickNotification = ClickNotification.Always;
    }

    public static GameObject hoveredObject;
    public static MouseOrTouch currentTouch = new MouseOrTouch();

    // Host side: a finger tapping the object as NGUI delivers it: only an active object with an enabled
    // collider takes it; it gets OnPress(true), OnPress(false) and then OnClick unless the touch's click
    // was cancelled. Returns whether the object took the touch.
    public static bool Click(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        Collider col = go.collider;
        if (col == null || !col.enabled)
        {
            return false;
        }
        hoveredObject = go;
        MouseOrTouch touch = new MouseOrTouch();
        currentTouch = touch;
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        if (touch.clickNotification != ClickNotification.None && go != null && go.activeInHierarchy)
        {
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        }
        return true;
    }
}

public static class NGUITools
{
    // Volume of the UI sounds (UIPlaySound), 0 = off.
    public static float soundVolume { get; set; } = 1f;

    public static void DestroyImmediate(Object obj)
    {
        if (obj != null)
        {
            Object.DestroyImmediate(obj);
        }
    }
}
