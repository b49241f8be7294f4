/*
 * Checks the name filter: "Bob Smith!23456" drops its space and "!" and is cut to nine characters,
 * "BobSmith2", and an empty name becomes "Player" with one to three digits.
 */
using Xunit;

public class GameManagerTests
{
    [Fact]
    public void PlayerNameKeepsLettersAndDigitsOnlyAtMostNine()
    {
        Play.Start();
        GameManager game = GameManager.Instance;
        game.PlayerName = "Bob Smith!23456";
        Assert.Equal("BobSmith2", game.PlayerName);
        game.PlayerName = string.Empty;
        Assert.Matches("^Player[0-9]{1,3}$", game.PlayerName);
    }
}
