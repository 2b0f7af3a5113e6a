// Stand-in for NGUI 3.x (Tasharen), own code written from how src/ calls it: buttons, button scale and button sound.
using System.Collections.Generic;
using UnityEngine;

// The colours of a button; the default colour is shown by the widget on the button's own object.
public class UIButtonColor : MonoBehaviour
{
    public Color hover = Color.white;
    public Color pressed = Color.white;

    private Color mDefaultColor = Color.white;
    private bool mDefaultSet;

    public Color defaultColor
    {
        get
        {
            if (!mDefaultSet)
            {
                UIWidget widget = GetComponent<UIWidget>();
                return widget != null ? widget.color : mDefaultColor;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mDefaultSet = true;
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null)
            {
                // the widget's alpha belongs to its fades, the button only sets the hue
                widget.color = new Color(value.r, value.g, value.b, widget.alpha);
            }
        }
    }
}

public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();

    // A button takes clicks while it is enabled and its collider (if it has one) is enabled;
    // switching it switches the collider, or the button itself when it has no collider.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider col = collider;
            return col == null || col.enabled;
        }
        set
        {
            Collider col = collider;
            if (col != null)
            {
                col.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    // NGUI's click message.
    void OnClick()
    {
        if (isEnabled)
        {
            EventDelegate.Execute(onClick);
        }
    }
}

public class UIButtonScale : MonoBehaviour
{
    public Vector3 hover = new Vector3(1.1f, 1.1f, 1.1f);
    public Vector3 pressed = new Vector3(1.05f, 1.05f, 1.05f);
    public Vector3 unpressed = Vector3.one;
}

public class UIPlaySound : MonoBehaviour
{
    // How many times Play() made a sound (not counted while the UI sound is off).
    public int playCount;

    public void Play()
    {
        if (NGUITools.soundVolume <= 0.01f)
        {
            return;
        }
        playCount++;
        AudioSource source = GetComponent<AudioSource>();
        if (source != null)
        {
            source.Play();
        }
    }
}
