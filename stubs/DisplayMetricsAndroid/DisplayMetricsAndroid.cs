// Stand-in for DisplayMetricsAndroid (Android screen metrics through DisplayMetrics), own code written from how src/ calls it.

// The screen's width in pixels and vertical dpi; the host sets them.
public static class DisplayMetricsAndroid
{
    /// <summary>
    /// A fixed start value here, not read from a device.
    /// </summary>
    public static int WidthPixels { get; set; } = 1280;

    public static float YDPI { get; set; } = 320f;
}
