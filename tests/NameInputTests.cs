/*
 * Drives the name entry that follows a full round, with pad 1 for the first player and the W, E, Q
 * and S keys for the second, and checks the name each one shows, that letter 1 is shown once, and
 * that the name is confirmed only after one more tap each.
 */
using Xunit;

public class NameInputTests
{
    [Fact]
    public void BothNamesAreEnteredOneStepATap()
    {
        Round round = new Round();
        // B steps back a letter, then the name is entered again
        round.Play(Round.Ready + Round.Taps(31, "pad1.Up", "pad1.Up", "pad1.A", "pad1.B", "pad1.A", "pad1.Down", "pad1.A", "pad1.A")
            + Round.Taps(31, "key.W", "key.W", "key.E", "key.Q", "key.E", "key.S", "key.E", "key.E") + "33 pad1.A 0");
        Assert.Equal("Confirm Name: CZA", round.scene.alphabet.finalText.text);
        Assert.Equal("Confirm Name: CZA", round.scene.alphabet.p2FinalText.text);
        Assert.Equal(1, round.Count("P1 letter 1 text: C"));
        Assert.False(round.scene.alphabet.confirmed);
        Assert.False(round.scene.alphabet.scoreBoard.activeSelf);

        // One more tap on each input, at 34 s, confirms the name and brings up the scoreboard.
        round.Play(Round.Taps(34, "pad1.A", "key.E"));
        Assert.True(round.scene.alphabet.confirmed);
        Assert.True(round.scene.alphabet.scoreBoard.activeSelf);
    }
}
