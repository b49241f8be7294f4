/*
 * Checks what one throw does to cameras, lane sections and sounds, plus music cycling and the FPS
 * label. A sound is found as an active AUDIO SOURCE object playing a named clip. The second half
 * repeats a throw with sound off.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ThrowTests
{
    private static AudioSource[] Playing(string clip)
    {
        return EngineHost.Objects.Where(g => g.name.StartsWith("AUDIO SOURCE") && g.activeInHierarchy)
            .Select(g => g.GetComponent<AudioSource>()).Where(s => s.isPlaying && s.clip.name == clip).ToArray();
    }

    [Fact]
    public void ThrowSwitchesCamerasSectionsAndSounds()
    {
        Play.Start();
        Assert.Equal("camera: MenuCamera", Play.Camera());
        Play.Run("tap Play");
        // The Play tap plays a single tick.
        Assert.Single(Playing("Tick"));
        Play.Run("tap OnePlayer");
        Assert.Equal("camera: BallSelectCamera", Play.Camera());
        Play.Run("tap Ball1Button", "tap Confirm");
        Assert.Equal("camera: Lane1Camera", Play.Camera());
        Transform camera = Play.Find("Lane1Camera").transform;
        float height = camera.position.y;
        Play.Launch();
        Play.Run("wait 0.5");
        // After launch the lane camera moves lower.
        Assert.True(camera.position.y < height);
        Ball ball = GameManager.Instance.ActiveBall;
        Assert.True(ball.audio.isPlaying && ball.audio.loop);
        // Fires the first section trigger's exit as if the ball had left it, so its section hides
        // and the next one shows.
        EngineHost.Send(Scenes.SectionTriggers[0], "OnTriggerExit", Scenes.Ball);
        Assert.False(Play.Visible("Section1"));
        Assert.True(Play.Visible("Section2"));
        Play.Run("roll 1 2");
        Assert.StartsWith("camera: Lane1ActionCamera", Play.Camera());
        // Once pins are hit the action camera takes over and every section shows again.
        Assert.True(Enumerable.Range(1, 4).All(i => Play.Visible("Section" + i)));
        AudioSource[] hits = Playing("PinHit");
        Assert.Equal(2, hits.Length);
        // Each pin hit's volume is 9 over the ball's speed, capped at 1, so 12 units a second
        // gives 0.75 and 9 or less gives full volume.
        Assert.Equal(Mathf.Min(9f / ball.rigidbody.velocity.magnitude, 1f), hits[0].volume, 3);
        Play.Run("wait 4", "escape", "wait 0.5");
        Assert.Equal("camera: Lane1Camera", Play.Camera());
        // Closing the sheet returns to the lane camera and stops the ball's rolling loop.
        Assert.False(ball.audio.isPlaying);

        // Turning sound off from the pause menu silences the rolling loop, the pin hits and the
        // tap ticks.
        Play.Run("tap Pause", "tap PauseSound", "tap Resume", "wait 1");
        Play.Launch();
        Play.Run("roll 3 4");
        Assert.False(ball.audio.isPlaying);
        Assert.Empty(Playing("PinHit"));
        Assert.Empty(Playing("Tick"));
    }

    [Fact]
    public void MusicCyclesThroughItsTracks()
    {
        Play.Start();
        AudioSource music = Play.Find("Audio").GetComponent<AudioSource>();
        string first = music.clip.name;
        // Waiting one clip's length brings on a different track.
        Play.Run("wait " + music.clip.length);
        Assert.NotEqual(first, music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void FpsLabelShowsTheAverageFrameRate()
    {
        Play.Start();
        Play.Run("wait 0.5");
        // Half a second of frames averages to 60.00 on the label.
        Assert.Contains("label: 60.00 FPS\n", Play.Run("show"));
    }
}
