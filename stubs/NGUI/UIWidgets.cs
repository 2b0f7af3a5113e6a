// Stand-in for NGUI 3.x (Tasharen), own code written from how src/ calls it: the widgets and the panel.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

// The base of everything NGUI draws: a colour whose alpha is the widget's alpha.
public class UIWidget : MonoBehaviour
{
    private Color mColor = Color.white;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor = new Color(mColor.r, mColor.g, mColor.b, Mathf.Clamp01(value)); }
    }
}

public class UILabel : UIWidget
{
    // Host side: the label's width in characters, 0 = no wrapping.
    public int width;

    private string mText = string.Empty;

    public string text
    {
        get { return mText; }
        set { mText = value ?? string.Empty; }
    }

    // The text as drawn: wrapped at word boundaries to `width` characters, lines joined by "\n".
    public string processedText
    {
        get { return Wrap(mText, width); }
    }

    /// <summary>
    /// Wraps by character count, whereas NGUI measures glyphs against the label's width in pixels.
    /// </summary>
    private static string Wrap(string text, int width)
    {
        if (width <= 0 || text.Length == 0)
        {
            return text;
        }
        List<string> lines = new List<string>();
        foreach (string paragraph in text.Split('\n'))
        {
            int before = lines.Count;
            string line = null;
            foreach (string word in paragraph.Split(' '))
            {
                if (line == null)
                {
                    line = word;
                }
                else if (line.Length + 1 + word.Length <= width)
                {
                    line += " " + word;
                }
                else
                {
                    // break here: the space at the break is dropped
                    lines.Add(line);
                    line = word.Length == 0 ? null : word;
                }
                while (line != null && line.Length > width)
                {
                    lines.Add(line.Substring(0, width));
                    line = line.Substring(width);
                }
            }
            if (line != null || lines.Count == before)
            {
                lines.Add(line ?? string.Empty);
            }
        }
        return string.Join("\n", lines);
    }
}

public class UISprite : UIWidget
{
    public string spriteName { get; set; }
}

public class UITexture : UIWidget
{
    public Texture mainTexture { get; set; }
}

public class UIPanel : MonoBehaviour
{
    private float mAlpha = 1f;

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public Vector2 clipOffset { get; set; }
}
