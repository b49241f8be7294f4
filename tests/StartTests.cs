/*
 * Checks the screen right after Play.Start: level 1 loaded, the main-menu state with the menu
 * camera, the main buttons, and music playing a clip whose name starts with Track.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void AfterTheSplashTheMainMenuShowsWithMusic()
    {
        Play.Start();
        string screen = Play.Run("show");
        Assert.Equal(1, EngineHost.LoadedLevel);
        Assert.Contains("state: MainMenu", screen);
        Assert.Contains("camera: MenuCamera\n", screen);
        foreach (string button in new[] { "Play", "Scores", "Settings", "Help", "Rate", "RemoveAds", "Exit", "NameField" })
        {
            // The show output lists each button as its own line, indented by two spaces.
            Assert.Contains("  " + button + "\n", screen);
        }
        AudioSource music = Play.Find("Audio").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Assert.StartsWith("Track", music.clip.name);
    }
}
