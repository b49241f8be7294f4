/*
 * Plays two-player games, human against human and against the computer, through Play's throw
 * helpers. It checks lanes, cameras, totals and the winner stamp. Players alternate each frame on
 * their own lanes, and the game ends only after the second player's tenth-frame bonus rolls. The
 * last test calls GUIManager directly to check that a cleared sheet no longer counts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MultiplayerTests
{
    [Fact]
    public void TwoPlayersTakeTurnsOnTheirLanesAndTheWinnerIsStamped()
    {
        Play.Start();
        Play.Run("tap Play", "tap TwoPlayers");
        Assert.Equal(GameState.Play, GameManager.Instance.State);
        // Two named sheets fill and the third stays blank.
        Assert.Equal(new[] { "Player 1", "Player 2", string.Empty }, new[] { "S1Name", "S2Name", "S3Name" }.Select(Play.Text));
        for (int frame = 1; frame <= 10; frame++)
        {
            Assert.Equal("camera: Lane0Camera", Play.Camera());
            Assert.True(Play.Find("Lane0Pins").transform.GetChild(0).gameObject.activeInHierarchy);
            // Player 1 knocks three pins and then one more, four a frame and forty in all; player
            // 2 strikes every frame.
            Play.Throws("1 2 3", "4");
            Assert.Equal("camera: Lane1Camera", Play.Camera());
            Play.Throw(Play.AllPins);
        }
        // Player 2's tenth strike earns two bonus rolls, so the camera stays on lane 1; three
        // strikes there make 300.
        Assert.Equal("camera: Lane1Camera", Play.Camera());
        Play.Throws(Play.AllPins, Play.AllPins);
        Assert.Equal(new[] { "40", "300" }, new[] { "S1Total", "S2Total" }.Select(Play.Text));
        Assert.True(Play.Visible("Winner"));
        Assert.Equal(-45f, Play.Find("Winner").transform.position.y);
        Assert.False(Play.Visible("BestScore"));
        // The winner is stamped, but a two-player game shows no best-score stamp and saves no best
        // score.
        Assert.Equal(0, PlayerPrefs.GetInt("bestScore", 0));
        Play.Run("escape", "wait 0.5");
        Assert.Equal(GameState.MainMenu, GameManager.Instance.State);
    }

    [Fact]
    public void TheComputerThrowsByItselfOnItsOwnLane()
    {
        Play.Start();
        Play.Run("tap Play", "tap VersusComputer", "tap Level3", "tap Ball1Button", "tap Confirm");
        Player human = GameManager.Instance.Players[0];
        Player computer = GameManager.Instance.Players[1];
        Assert.True(computer.IsAI && !human.IsAI);
        // The human takes lane 1 and the computer one of the lanes beside it.
        Assert.Equal(1, human.LaneIndex);
        Assert.Contains(computer.LaneIndex, new[] { 0, 2 });
        Assert.Contains(Play.Text("S2Name"), new[] { "Eric\nTonclap", "K.K.\nBing", "Jack\nBlack", "Jimi\nDrixhen", "Sarlos\nCantana", "Mary\nGoore" });
        for (int frame = 1; frame <= 10; frame++)
        {
            Play.Throws("1 2 3", "4");
            Assert.Equal("camera: Lane" + computer.LaneIndex + "Camera", Play.Camera());
            // On the computer's turn no launch button shows. Play.Throw skips its drag because
            // GameManager reports an AI turn, and within half a second the computer has launched
            // the ball itself.
            Assert.False(Play.Visible("LaunchButton"));
            Play.Run("wait 0.5");
            Assert.True(GameManager.Instance.ActiveBall.Launched);
            Play.Throw(Play.AllPins);
        }
        Play.Throws(Play.AllPins, Play.AllPins);
        Assert.Equal(new[] { "40", "300" }, new[] { "S1Total", "S2Total" }.Select(Play.Text));
        Assert.Equal(-45f, Play.Find("Winner").transform.position.y);
        // The computer's 300 wins, yet only the human's 40 is saved as the best score.
        Assert.Equal(40, PlayerPrefs.GetInt("bestScore", 0));
    }

    [Fact]
    public void ClearedSheetsDoNotWinTheNextGame()
    {
        Play.Start();
        GUIManager gui = GUIManager.Instance;
        gui.ShowScore(true);
        // Puts a strike in the first frame of the third sheet and then clears it, so GetWinner
        // must find a best of 0.
        gui.SetScore(2, 0, 0, 10);
        gui.ResetScore();
        gui.GetWinner(out int index, out int best);
        Assert.Equal(0, best);
    }
}
