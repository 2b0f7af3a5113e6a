// Stand-in for Virtual Controls Suite (Bit By Bit Studios) on-screen controls, own code written from how src/ calls it.
using System.Collections.Generic;
using UnityEngine;

// A control a finger can touch: it must be enabled, on an active object, and its collider (on `colliderObject`,
// or on its own object when that is not set) must be enabled, if it has one.
public class VCCollideableObject : MonoBehaviour
{
    public GameObject colliderObject;

    protected bool CanBeTouched()
    {
        if (!enabled || !gameObject.activeInHierarchy)
        {
            return false;
        }
        GameObject target = colliderObject != null ? colliderObject : gameObject;
        if (!target.activeInHierarchy)
        {
            return false;
        }
        Collider col = target.collider;
        return col == null || col.enabled;
    }
}

// An on-screen button. The host's Press() and Release() take effect in the next frame (the frame after
// Time.frameCount at the call), one change per frame, so every script reading the button in that frame sees
// the same Pressed / PressBeganThisFrame / PressEndedThisFrame whatever the order of the components.
public class VCButtonBase : VCCollideableObject
{
    private struct Change
    {
        public int frame;
        public bool down;
    }

    private readonly List<Change> mPending = new List<Change>();
    private bool mPressed;
    private int mBeganFrame = -1;
    private int mEndedFrame = -1;

    public bool Pressed
    {
        get
        {
            Sync();
            return mPressed;
        }
    }

    public bool PressBeganThisFrame
    {
        get
        {
            Sync();
            return mPressed && mBeganFrame == Time.frameCount;
        }
    }

    public bool PressEndedThisFrame
    {
        get
        {
            Sync();
            return mEndedFrame == Time.frameCount;
        }
    }

    // Lets go of the button at once, without a PressEndedThisFrame (a later Release() of that finger does nothing).
    public void ForceRelease()
    {
        Sync();
        mPressed = false;
    }

    // Host side: a finger goes down on the button. Returns false when the button can't be touched now.
    public bool Press()
    {
        if (WillBeDown() || !CanBeTouched())
        {
            return false;
        }
        Schedule(true);
        return true;
    }

    // Host side: the finger comes up.
    public void Release()
    {
        if (WillBeDown())
        {
            Schedule(false);
        }
    }

    private bool WillBeDown()
    {
        Sync();
        return mPending.Count > 0 ? mPending[mPending.Count - 1].down : mPressed;
    }

    private void Schedule(bool down)
    {
        int frame = Time.frameCount + 1;
        if (mPending.Count > 0)
        {
            frame = Mathf.Max(frame, mPending[mPending.Count - 1].frame + 1);
        }
        Change change;
        change.frame = frame;
        change.down = down;
        mPending.Add(change);
    }

    // Applies the host's changes that are due by the current frame.
    private void Sync()
    {
        int now = Time.frameCount;
        while (mPending.Count > 0 && mPending[0].frame <= now)
        {
            Change change = mPending[0];
            mPending.RemoveAt(0);
            if (change.down && !mPressed)
            {
                mPressed = true;
                mBeganFrame = change.frame;
            }
            else if (!change.down && mPressed)
            {
                mPressed = false;
                mEndedFrame = change.frame;
            }
        }
    }
}

// An on-screen analog stick: angle and magnitude of the host's stick, and a count of quick taps.
public class VCAnalogJoystickBase : VCCollideableObject
{
    // Taps closer together than this (real seconds) count up; a later tap starts again at 1.
    public float tapTimeWindow = 0.4f;

    private float mAngle;
    private float mMagnitude;
    private float mLastTapTime = float.NegativeInfinity;

    public float AngleDegrees
    {
        get { return mAngle; }
    }

    public float MagnitudeSqr
    {
        get { return mMagnitude * mMagnitude; }
    }

    public int TapCount { get; set; }

    // Host side: the stick held at an angle (degrees) and magnitude (0..1). False when it can't be touched now.
    public bool SetStick(float angleDegrees, float magnitude)
    {
        if (!CanBeTouched())
        {
            return false;
        }
        mAngle = angleDegrees;
        mMagnitude = Mathf.Clamp01(magnitude);
        return true;
    }

    // Host side: the finger leaves the stick, which springs back to the centre.
    public void ReleaseStick()
    {
        mMagnitude = 0f;
    }

    // Host side: a quick tap on the stick. False when it can't be touched now.
    public bool Tap()
    {
        if (!CanBeTouched())
        {
            return false;
        }
        float now = Time.realtimeSinceStartup;
        TapCount = now - mLastTapTime <= tapTimeWindow ? TapCount + 1 : 1;
        mLastTapTime = now;
        return true;
    }
}
