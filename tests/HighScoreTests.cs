/*
 * Plays whole solo games and then checks what the Scores menu lists. Play.Start routes the game's
 * HTTP calls through a proxy at a local HighScoreServer's port. The server's key decides whether a
 * posted score's hash is accepted. With no server, the request fails against the default closed
 * port. Names and scores start as placeholders and fill only once the fetch returns.
 */
using Xunit;

public class HighScoreTests
{
    /// <summary>
    /// A solo game of ten frames, each the pins given and a miss, back to the main menu.
    /// </summary>
    private static void SoloGame(string name, string pins)
    {
        GameManager.Instance.PlayerName = name;
        Play.Run("tap Play", "tap OnePlayer", "tap Ball1Button", "tap Confirm");
        for (int frame = 1; frame <= 10; frame++)
        {
            // An empty second roll knocks nothing, so every frame is open and the game totals ten
            // times the pins given: "1" gives 10 and "1 2" gives 20.
            Play.Throws(pins, string.Empty);
        }
        Play.Run("escape", "wait 0.5");
    }

    [Fact]
    public void NewBestScoresAreSentAndListedBestFirst()
    {
        using (HighScoreServer server = new HighScoreServer(0, "YOUR_SECRET_KEY"))
        {
            Play.Start(proxy: "http://127.0.0.1:" + server.Port);
            SoloGame("Ann", "1");
            SoloGame("Bob", "1 2");
            SoloGame("Cid", "1");
            Play.Run("tap Scores");
            // These are read before the list arrives: the best score of 20 is already local, while
            // the first line still holds its placeholders.
            Assert.Equal("20", Play.Text("BestScoreText"));
            Assert.Equal("Loading", Play.Text("Name1"));
            Assert.Equal("...", Play.Text("Score1"));
            Play.Run("wait 0.1");
            // Only Ann's 10 and Bob's 20 were new bests when played, so Cid's 10 is not listed and
            // the third line keeps "Loading".
            Assert.Equal(new[] { "Bob", "20", "Ann", "10", "Loading" }, new[] { Play.Text("Name1"), Play.Text("Score1"), Play.Text("Name2"), Play.Text("Score2"), Play.Text("Name3") });
        }
    }

    [Fact]
    public void ScoreWithAWrongHashIsRefused()
    {
        // The server holds a different key from the first test's, so the game's hashed score is
        // refused and no line fills.
        using (HighScoreServer server = new HighScoreServer(0, "another secret"))
        {
            Play.Start(proxy: "http://127.0.0.1:" + server.Port);
            SoloGame("Ann", "1");
            Play.Run("tap Scores", "wait 0.1");
            Assert.Equal(string.Empty, ScoreManager.Instance.BestPlayers);
            Assert.Equal("Loading", Play.Text("Name1"));
        }
    }

    [Fact]
    public void WithNoServerTheMenuKeepsTheErrorAndFillsNoLine()
    {
        Play.Start();
        Play.Run("tap Scores", "wait 0.1");
        Assert.Equal("Error getting\nonline results", ScoreManager.Instance.BestPlayers);
        Assert.Equal("Loading", Play.Text("Name1"));
        Assert.Equal("0", Play.Text("BestScoreText"));
    }

    [Fact]
    public void Md5SumIsTheRealMd5()
    {
        Play.Start();
        // This is the standard MD5 digest of "abc", written as 32 lowercase hex digits.
        Assert.Equal("900150983cd24fb0d6963f7d28e17f72", ScoreManager.Instance.Md5Sum("abc"));
    }
}
