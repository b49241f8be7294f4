using UnityEngine;

/// <summary>
/// Tells a tablet from a phone by the size of its screen.
/// </summary>
public static class DeviceManager
{
    /// <summary>
    /// True when the screen's diagonal is seven inches or more.
    /// </summary>
    public static bool Tablet
    {
        get
        {
            float width = Screen.width / Screen.dpi;
            float height = Screen.height / Screen.dpi;
            return Mathf.Sqrt(width * width + height * height) >= 7f;
        }
    }
}
