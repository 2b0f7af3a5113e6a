// Stand-in for NGUI 3.x (Tasharen), own code written from how src/ calls it: tweens that really interpolate from the frame loop.
using System.Collections.Generic;
using UnityEngine;

// A tween moves its factor from 0 to 1 (forward) or 1 to 0 (reverse) over `duration` seconds, after `delay`,
// while it is enabled, and applies the eased factor to its value. A "Once" tween disables itself at the end
// and then runs its onFinished delegates.
public abstract class UITweener : MonoBehaviour
{
    public enum Method
    {
        Linear,
        EaseIn,
        EaseOut,
        EaseInOut,
    }

    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    // Advance by real time (keeps moving while the game is paused with timeScale 0).
    public bool ignoreTimeScale = true;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mFactor;
    private int mDirection = 1;
    private bool mStarted;
    private float mStartTime;
    private float mLastRealtime;
    private bool mRealtimeValid;

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    private void Play(bool forward)
    {
        mDirection = forward ? 1 : -1;
        enabled = true;
    }

    // Back to the start of the current direction (from when forward, to when reversed), delay included.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0 ? 1f : 0f;
        Sample(mFactor, false);
    }

    void OnEnable()
    {
        mRealtimeValid = false;
    }

    void OnDisable()
    {
        mStarted = false;
    }

    void Update()
    {
        float realNow = Time.realtimeSinceStartup;
        float realDelta = mRealtimeValid ? Mathf.Max(0f, realNow - mLastRealtime) : 0f;
        mLastRealtime = realNow;
        mRealtimeValid = true;

        float now = ignoreTimeScale ? realNow : Time.time;
        float delta = ignoreTimeScale ? realDelta : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mStartTime = now + delay;
        }
        if (now < mStartTime)
        {
            return;
        }
        // only the time after the delay counts
        float step = Mathf.Min(delta, now - mStartTime);

        if (duration <= 0f)
        {
            mFactor = mDirection > 0 ? 1f : 0f;
        }
        else
        {
            mFactor += mDirection * step / duration;
        }

        if (style == Style.Loop)
        {
            if (mFactor > 1f || mFactor < 0f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        bool finished = style == Style.Once && (mDirection > 0 ? mFactor >= 1f : mFactor <= 0f);
        if (finished)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    private void Sample(float factor, bool isFinished)
    {
        OnUpdate(Ease(Mathf.Clamp01(factor)), isFinished);
    }

    private float Ease(float f)
    {
        switch (method)
        {
            case Method.EaseIn:
                return 1f - Mathf.Cos(f * Mathf.PI * 0.5f);
            case Method.EaseOut:
                return Mathf.Sin(f * Mathf.PI * 0.5f);
            case Method.EaseInOut:
                return 0.5f - 0.5f * Mathf.Cos(f * Mathf.PI);
            default:
                return f;
        }
    }

    // Applies the eased factor (0..1) to the tweened value.
    protected abstract void OnUpdate(float factor, bool isFinished);

    // Adds the tween to the object (or reuses the one it has), ready to play forward from the start.
    protected static T Prepare<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null)
        {
            comp = go.AddComponent<T>();
        }
        comp.duration = duration;
        comp.style = Style.Once;
        comp.mFactor = 0f;
        comp.mDirection = 1;
        comp.mStarted = false;
        return comp;
    }

    // Plays a prepared tween; a tween of no duration jumps to its end at once.
    protected void StartForward()
    {
        if (duration <= 0f)
        {
            mFactor = 1f;
            Sample(1f, true);
            enabled = false;
            return;
        }
        enabled = true;
    }
}

// Fades the widget or panel on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    private float mAlpha = 1f;

    public float value
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                return widget.alpha;
            }
            UIPanel panel = GetComponent<UIPanel>();
            return panel != null ? panel.alpha : mAlpha;
        }
        set
        {
            mAlpha = value;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                widget.alpha = value;
                return;
            }
            UIPanel panel = GetComponent<UIPanel>();
            if (panel != null)
            {
                panel.alpha = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from + (to - from) * factor;
    }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha comp = Prepare<TweenAlpha>(go, duration);
        comp.from = comp.value;
        comp.to = alpha;
        comp.StartForward();
        return comp;
    }
}

// Scales the object (localScale).
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localScale = from + (to - from) * factor;
    }

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Prepare<TweenScale>(go, duration);
        comp.from = go.transform.localScale;
        comp.to = scale;
        comp.StartForward();
        return comp;
    }
}

// Moves the object (localPosition).
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from + (to - from) * factor;
    }

    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition comp = Prepare<TweenPosition>(go, duration);
        comp.from = go.transform.localPosition;
        comp.to = pos;
        comp.StartForward();
        return comp;
    }
}

// Moves, turns and scales the object from one transform to another (world position and rotation, local
// scale). With no `from` (or `from` being the object itself) it starts where the object was when it first
// moved after Begin (or, for a tween set up in the scene, the first time it ran).
public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    private bool mCaptured;
    private Vector3 mPos;
    private Quaternion mRot;
    private Vector3 mScale;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        if (to == null)
        {
            return;
        }
        Transform t = transform;
        bool fromSelf = from == null || from == t;
        if (fromSelf && !mCaptured)
        {
            mPos = t.position;
            mRot = t.rotation;
            mScale = t.localScale;
            mCaptured = true;
        }
        Vector3 fromPos = fromSelf ? mPos : from.position;
        Quaternion fromRot = fromSelf ? mRot : from.rotation;
        Vector3 fromScale = fromSelf ? mScale : from.localScale;
        t.position = fromPos + (to.position - fromPos) * factor;
        t.rotation = Quaternion.Slerp(fromRot, to.rotation, factor);
        t.localScale = fromScale + (to.localScale - fromScale) * factor;
    }

    public static TweenTransform Begin(GameObject go, float duration, Transform from, Transform to)
    {
        TweenTransform comp = Prepare<TweenTransform>(go, duration);
        comp.from = from;
        comp.to = to;
        comp.mCaptured = false;
        comp.StartForward();
        return comp;
    }
}
