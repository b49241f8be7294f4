/*
 * Plays solo games through Play's commands and also fills the score sheet directly with
 * GUIManager.SetScore, checking marks and totals against ten-pin rules. Sheet boxes are TextMesh
 * objects named by sheet, frame and roll, such as S1F10R2. Texts reads them by a name pattern.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class SoloGameTests
{
    private static string Texts(string pattern)
    {
        // Empty boxes are dropped, so the joined string holds only filled marks or totals, in the
        // order EngineHost.Objects lists them.
        return string.Join(" ", EngineHost.Objects.Where(g => Regex.IsMatch(g.name, pattern)).Select(g => g.GetComponent<TextMesh>().text).Where(t => t.Length > 0));
    }

    private static void StartSolo()
    {
        Play.Start();
        Play.Run("tap Play", "tap OnePlayer", "tap Ball3Button", "tap Confirm");
    }

    [Fact]
    public void SoloGameIsThrownSpunScoredAndKeepsTheBest()
    {
        Play.Start();
        Play.Run("tap Play", "tap OnePlayer", "tap Ball3Button");
        // Tapping a ball moves the Selection marker to that ball's button.
        Assert.Equal(Play.Find("Ball3Button").transform.position.x, Play.Find("Selection").transform.position.x);
        Play.Run("tap Confirm");
        Ball ball = GameManager.Instance.ActiveBall;
        Assert.Equal("Ball3", ball.renderer.material.name);
        Assert.Equal(0f, ball.position.x);
        // A sideways drag kept low on the screen, at y 150, moves the ball right of centre before
        // launch.
        Play.Run("drag LaunchButton 1300 150 1300 150 1300 150");
        Assert.True(ball.position.x > 0.05f);
        Play.Launch();
        Assert.True(ball.Launched);
        Assert.True(ball.rigidbody.velocity.z > 5f);
        Assert.True(Play.Visible("TapToSpin"));
        float x = ball.rigidbody.velocity.x;
        // A rightward swipe on TapToSpin after launch adds sideways speed to the rolling ball.
        Play.Run("drag TapToSpin 1100 400 1300 400", "roll " + Play.AllPins, "wait 1");
        Assert.True(ball.rigidbody.velocity.x > x);
        Assert.True(Play.Visible("Strike"));
        Play.Run("wait 3");
        Assert.True(Play.Visible("PinIcon1") == false && Play.Visible("S1"));
        Play.Run("escape", "wait 0.5");
        Assert.False(Play.Visible("SpinCircle"));
        Play.Throw("1 2 3");
        Assert.False(Play.Visible("PinIcon1"));
        // After three pins fall, their icons hide and pin 4's stays, marking what is left for the
        // second roll.
        Assert.True(Play.Visible("PinIcon4"));
        Play.Launch();
        Play.Run("roll 4 5 6 7 8 9 10", "wait 1");
        Assert.True(Play.Visible("Spare"));
        Play.Run("wait 3", "escape", "wait 0.5");
        // Frame 3 is 3 then 4, an open frame; frame 4 starts with one pin and ends in the gutter
        // below.
        Play.Throws("1 2 3", "4 5 6 7", "1");
        Play.Launch();
        Play.Run("roll gutter", "wait 3");
        Assert.True(Play.Visible("Gutter"));
        Play.Run("wait 1", "escape", "wait 0.5");
        for (int frame = 5; frame <= 10; frame++)
        {
            Play.Throws("1", string.Empty);
        }
        // The marks are a strike X; 3 and a spare /; 3 and 4; then 1 and "-" for the gutter.
        Assert.Equal(new[] { "X", "3", "/", "3", "4", "1", "-" }, new[] { "S1F1R1", "S1F2R1", "S1F2R2", "S1F3R1", "S1F3R2", "S1F4R1", "S1F4R2" }.Select(Play.Text));
        // The totals run 10 + 3 + 7 = 20, then 20 + 10 + 3 = 33, 33 + 7 = 40 and 40 + 1 = 41; six
        // frames of 1 make 47.
        Assert.Equal(new[] { "20", "33", "40", "41", "47" }, new[] { "S1F1Total", "S1F2Total", "S1F3Total", "S1F4Total", "S1Total" }.Select(Play.Text));
        Assert.Equal(47, PlayerPrefs.GetInt("bestScore", 0));
        Assert.True(Play.Visible("BestScore"));
        // The best-score stamp sits at y 45, while the multiplayer tests find the winner stamp at
        // -45.
        Assert.Equal(45f, Play.Find("BestScore").transform.position.y);
        Assert.Contains("camera: MenuCamera", Play.Run("show"));
        Play.Run("tap Continue", "wait 0.5");
        Assert.Equal(GameState.MainMenu, GameManager.Instance.State);
        Assert.True(Play.Visible("Play"));
        Assert.Equal(string.Empty, Play.Text("S1F1R1"));
    }

    /// <summary>
    /// Nine opening strikes make frames 1 to 7 worth 210 in every case. X X X then gives 300. X 3 /
    /// gives 240, 263 and 283. 3 / X gives 233, 253 and 273. 3 4 gives 233, 250 and 257.
    /// </summary>
    [Theory]
    [InlineData(300, "X X X", Play.AllPins, Play.AllPins, Play.AllPins)]
    [InlineData(283, "X 3 /", Play.AllPins, "1 2 3", "4 5 6 7 8 9 10")]
    [InlineData(273, "3 / X", "1 2 3", "4 5 6 7 8 9 10", Play.AllPins)]
    [InlineData(257, "3 4", "1 2 3", "4 5 6 7")]
    public void TenthFrameEndsTheGameAfterItsRolls(int total, string marks, params string[] tenth)
    {
        StartSolo();
        for (int frame = 1; frame <= 9; frame++)
        {
            Play.Throw(Play.AllPins);
        }
        Play.Throws(tenth);
        Assert.Equal(marks, Texts("^S1F10R[0-9]$"));
        Assert.Equal(total.ToString(), Play.Text("S1Total"));
        // A solo total is stored as the best score. The escape returns to the main menu, so an
        // open tenth frame ends after two rolls and the others after three.
        Assert.Equal(total, PlayerPrefs.GetInt("bestScore", 0));
        Play.Run("escape", "wait 0.5");
        Assert.Equal(GameState.MainMenu, GameManager.Instance.State);
    }

    /// <summary>
    /// Rolls as the player hands them to the sheet: frame (10 and 11 for the tenth's bonus rolls),
    /// roll in that frame, pins.
    /// </summary>
    [Theory]
    [InlineData("X X 3 4", "23 40 47", 0, 0, 10, 1, 0, 10, 2, 0, 3, 2, 1, 4)]
    [InlineData("- / 3 4", "13 20", 0, 0, 0, 0, 1, 10, 1, 0, 3, 1, 1, 4)]
    [InlineData("X X 3 4", "23 40", 8, 0, 10, 9, 0, 10, 10, 0, 3, 10, 1, 4)]
    [InlineData("X - /", "20", 9, 0, 10, 10, 0, 0, 10, 1, 10)]
    public void SheetScoresByTheTenPinRules(string marks, string totals, params int[] rolls)
    {
        Play.Start();
        GUIManager gui = GUIManager.Instance;
        gui.ShowScore(true);
        // Each triple is one SetScore call on sheet 0, giving the frame, the roll and the pins of
        // that roll alone, not a running count.
        for (int i = 0; i < rolls.Length; i += 3)
        {
            gui.SetScore(0, rolls[i], rolls[i + 1], rolls[i + 2]);
        }
        // A strike or spare mark replaces its number, so in the last case the bonus rolls 0 and 10
        // show as "-" and "/".
        Assert.Equal(marks, Texts("^S1F[0-9]+R[0-9]$"));
        // The totals are compared by their ending, so boxes of frames with no rolls go unchecked.
        // The first case gives 10 + 10 + 3 = 23, then 23 + 10 + 3 + 4 = 40, then 40 + 7 = 47.
        Assert.EndsWith(totals, Texts("^S1F[0-9]+Total$"));
    }
}
