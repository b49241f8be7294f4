/*
 * Drives the menus through Play's tap, escape, type and wait commands. It checks the game state,
 * engine globals such as time scale, volume and PlayerPrefs, and which named objects are active.
 * Each test starts with cleared prefs, so music and sound begin on, help tips show on the first
 * game and the name is the default. The one exception is where keepPrefs carries saved values into
 * a second start.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void PauseStopsTimeAndSoundAndResumesOrQuits()
    {
        Play.Start();
        Play.Run("tap Play", "tap OnePlayer", "tap Ball1Button", "tap Confirm");
        // One throw of three pins puts the game mid-play, with its score sheet already closed by
        // Play.Throw's escape.
        Play.Throw("1 2 3");
        Play.Run("tap Pause");
        Assert.Equal(GameState.Pause, GameManager.Instance.State);
        // Pausing freezes game time and mutes all audio; the escape below puts both back to 1.
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, AudioListener.volume);
        Assert.True(Play.Visible("PauseMusicOn") && Play.Visible("PauseSoundOn") && !Play.Visible("PauseMusicOff"));
        Play.Run("escape");
        Assert.Equal(GameState.Play, GameManager.Instance.State);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(1f, AudioListener.volume);
        // Escape in the pause menu resumes, and the launch button shows again for the next throw.
        Assert.True(Play.Visible("LaunchButton"));
        // Escape during play pauses again, so PauseMusic acts on the pause menu and the music
        // stays off after Resume.
        Play.Run("escape", "tap PauseMusic", "tap Resume");
        Assert.Equal(GameState.Play, GameManager.Instance.State);
        Assert.False(AudioManager.Instance.MusicOn);
        Play.Run("tap Pause", "tap Quit", "wait 0.5");
        Assert.Equal(GameState.MainMenu, GameManager.Instance.State);
        Assert.Equal(1f, Time.timeScale);
        // The first roll's box showed 3 and is empty after quitting, so quitting clears the sheet.
        Assert.Equal(string.Empty, Play.Text("S1F1R1"));
    }

    [Fact]
    public void BackKeyLeavesBallSelectMenusAndTheScoreSheet()
    {
        Play.Start();
        // Escape from the computer-level menu goes back one step to the game-type choice; a second
        // escape reaches the main menu with Exit.
        Play.Run("tap Play", "tap VersusComputer", "escape");
        Assert.True(Play.Visible("VersusComputer"));
        Play.Run("escape");
        Assert.True(Play.Visible("Exit"));
        Play.Run("tap Play", "tap OnePlayer", "escape");
        Assert.Equal(GameState.MainMenu, GameManager.Instance.State);
        Play.Run("tap Play", "tap OnePlayer", "tap Ball1Button", "tap Confirm");
        Play.Launch();
        // The throw's score sheet shows after the four-second wait; escape there only closes it
        // and the game stays in play.
        Play.Run("roll 1", "wait 4", "escape", "wait 0.3");
        Assert.Equal(GameState.Play, GameManager.Instance.State);
    }

    [Fact]
    public void SettingsToggleMusicAndSoundAndSaveThem()
    {
        Play.Start();
        Play.Run("tap Settings", "tap Music", "tap Sound");
        Assert.True(Play.Visible("MusicOff") && Play.Visible("SoundOff") && !Play.Visible("MusicOn") && !Play.Visible("SoundOn"));
        // Reading with a default of 1 shows that a 0 was actually saved for each setting.
        Assert.Equal(0, PlayerPrefs.GetInt("music", 1));
        Assert.Equal(0, PlayerPrefs.GetInt("sound", 1));
        Assert.False(Play.Find("Audio").GetComponent<AudioSource>().isPlaying);
        Assert.False(Play.Find("Ambient").GetComponent<AudioSource>().isPlaying);
        Play.Run("wait 1", "tap SettingsBack");
        // With sound off, the back tap leaves no pooled AUDIO SOURCE object active.
        Assert.DoesNotContain(EngineHost.Objects, g => g.name.StartsWith("AUDIO SOURCE") && g.activeInHierarchy);
        Play.Run("tap Settings", "tap Music");
        Assert.True(Play.Visible("MusicOn"));
        // Here the default is 0, so the 1 read back must have been written by turning music on
        // again.
        Assert.Equal(1, PlayerPrefs.GetInt("music", 0));
        Assert.True(Play.Find("Audio").GetComponent<AudioSource>().isPlaying);
    }

    [Fact]
    public void TypedNameIsFilteredShownAndKeptForTheNextStart()
    {
        Play.Start();
        string name = GameManager.Instance.PlayerName;
        Play.Run("tap NameField");
        // The keyboard opens holding the current name, and typed text goes through the same filter
        // as the PlayerName setter.
        Assert.Equal(name, EngineHost.Keyboard.text);
        Play.Run("type Bob Smith!");
        Assert.Equal("BobSmith", GameManager.Instance.PlayerName);
        Assert.StartsWith("Bob", Play.Text("NameLabel"));
        // A new start with prefs kept still shows the typed name, so it was saved.
        Play.Start(keepPrefs: true);
        Assert.Equal("BobSmith", Play.Text("NameLabel"));
    }

    [Fact]
    public void HelpShowsFromTheMenuAndOnceOnTheFirstThrow()
    {
        Play.Start();
        Play.Run("tap Help");
        Assert.True(Play.Visible("HelpPages"));
        Assert.True(Play.Find("HelpPages").GetComponent<Animation>().isPlaying);
        Play.Run("tap HelpBack", "tap Play", "tap OnePlayer", "tap Ball1Button", "tap Confirm");
        // With cleared prefs the tips show on the first game and are gone after its first throw.
        Assert.True(Play.Visible("HelpTips"));
        Play.Throw("1");
        Assert.False(Play.Visible("HelpTips"));
    }

    [Fact]
    public void RateOpensTheStorePageAndExitQuits()
    {
        Play.Start();
        Play.Run("tap Rate");
        // Rate opens a market URL for the app's details page and leaves the main menu in place.
        Assert.Matches(@"^market://details\?id=\S+$", EngineHost.OpenedUrl);
        Assert.True(Play.Visible("Play"));
        Play.Run("tap Exit");
        Assert.True(EngineHost.QuitRequested);
    }
}
