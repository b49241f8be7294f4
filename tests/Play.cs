using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game afresh through the start's scenes, with empty prefs, and runs its commands.
/// </summary>
public static class Play
{
    public const string AllPins = "1 2 3 4 5 6 7 8 9 10";

    /// <summary>
    /// With no server given, high-score requests go to a closed loopback port and fail at once.
    /// </summary>
    public static void Start(int width = 1280, int height = 720, float dpi = 320f, string proxy = "http://127.0.0.1:9", bool keepPrefs = false)
    {
        EngineHost.Log = TextWriter.Null;
        HttpClient.DefaultProxy = new WebProxy(proxy);
        if (!keepPrefs)
        {
            PlayerPrefs.DeleteAll();
        }
        Host.Start(width, height, dpi);
    }

    /// <summary>
    /// Runs the commands, one a line, and fails on any exception the scripts threw.
    /// </summary>
    public static string Run(params string[] commands)
    {
        string output = string.Concat(commands.Select(Host.Run));
        Assert.Empty(EngineHost.Errors);
        return output;
    }

    public static GameObject Find(string name)
    {
        return EngineHost.Objects.First(g => g.name == name);
    }

    public static bool Visible(string name)
    {
        return EngineHost.Objects.Any(g => g.name == name && g.activeInHierarchy);
    }

    /// <summary>
    /// The show command's line that names the camera on.
    /// </summary>
    public static string Camera()
    {
        return Run("show").Split('\n')[1];
    }

    public static string Text(string name)
    {
        return Find(name).GetComponent<TextMesh>().text;
    }

    /// <summary>
    /// Drags the launch button straight up past the aiming line and lets go.
    /// </summary>
    public static void Launch()
    {
        float x = Find("LaunchButton").transform.position.x;
        Run(string.Format(CultureInfo.InvariantCulture, "drag LaunchButton {0} 300 {0} 500 {0} 700 {0} 800", x));
    }

    /// <summary>
    /// One throw knocking the pins given, then the back key once the score sheet shows.
    /// </summary>
    public static void Throw(string pins)
    {
        if (!GameManager.Instance.IsAI)
        {
            Launch();
        }
        Run("wait 0.3", "roll " + pins, "wait 4", "escape", "wait 0.5");
    }

    public static void Throws(params string[] rolls)
    {
        foreach (string pins in rolls)
        {
            Throw(pins);
        }
    }
}
