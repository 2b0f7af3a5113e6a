// Stand-in for NGUI 3.x (Tasharen), own code written from how src/ calls it: progress bars, scrolling panels and grids.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    private float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set { mValue = Mathf.Clamp01(value); }
    }
}

public class UISlider : UIProgressBar
{
}

// Springs the panel's local position towards `target` (in real time) and shifts the panel's clip offset
// the other way, so the clipped view keeps its place on screen.
public class SpringPanel : MonoBehaviour
{
    public Vector3 target = Vector3.zero;
    public float strength = 10f;

    private float mLastRealtime;
    private bool mRealtimeValid;

    void OnEnable()
    {
        mRealtimeValid = false;
    }

    void Update()
    {
        float now = Time.realtimeSinceStartup;
        float delta = mRealtimeValid ? Mathf.Max(0f, now - mLastRealtime) : 0f;
        mLastRealtime = now;
        mRealtimeValid = true;

        Vector3 before = transform.localPosition;
        if ((before - target).sqrMagnitude < 1e-8f || delta <= 0f)
        {
            return;
        }
        Vector3 after = Vector3.Lerp(before, target, 1f - (float)System.Math.Exp(-strength * delta));
        if ((after - target).sqrMagnitude < 1e-4f)
        {
            after = target;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            panel.clipOffset = new Vector2(panel.clipOffset.x - moved.x, panel.clipOffset.y - moved.y);
        }
    }
}

public class UIScrollView : MonoBehaviour
{
}

public class UICenterOnChild : MonoBehaviour
{
}

// Reposition() lays the active children out in a row (Horizontal) or a column (Vertical, downwards),
// one cell apart, keeping each child's z.
public class UIGrid : MonoBehaviour
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    public void Reposition()
    {
        int index = 0;
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (!child.gameObject.activeSelf)
            {
                continue;
            }
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * index, 0f, z)
                : new Vector3(0f, -cellHeight * index, z);
            index++;
        }
    }
}
