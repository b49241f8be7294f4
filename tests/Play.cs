using System.IO;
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
    public static void Start(int width = 1280, int height = 720, float dpi = 320f, string proxy = "http://127.0.0.1:9")
    {
        EngineHost.Log = TextWriter.Null;
        HttpClient.DefaultProxy = new WebProxy(proxy);
        PlayerPrefs.DeleteAll();
        Host.Start(width, height, dpi);
    }

    /// <summary>
    /// Runs the commands, one a line, and fails on any exception the scripts threw.
    /// </summary>
    public static string Run(params string[] commands)
    {
        string output = string.Empty;
        foreach (string command in commands)
        {
            output += Host.Run(command);
        }
        Assert.Empty(EngineHost.Errors);
        return output;
    }
}
