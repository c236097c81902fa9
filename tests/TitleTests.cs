/*
 * Checks the title's ready rings. Holding A too briefly fills a ring partway and lets it drain
 * back to empty. Both players holding long enough starts the countdown and hides the title screen.
 */
using Xunit;

public class TitleTests
{
    [Fact]
    public void FullRingsStartTheCountdownAndAnEarlyLetGoDrains()
    {
        Round round = new Round();
        round.Play("0 pad1.A 1\n0.2 pad1.A 0\n0.6 pad2.A 0");
        // Ready 1 reaches 0.5 after 0.2 s of holding and drains back to 0.0 once A is let go.
        Assert.Equal(1, round.Count("Ready 1 fill 0.5"));
        Assert.Equal(2, round.Count("Ready 1 fill 0.0"));
        Assert.Equal(0, round.scene.sceneManager.playerReadies[0].fill);
        Assert.Equal("Title", round.scene.sceneManager.currentScene);
        Assert.True(round.scene.sceneManager.titleImage.activeSelf);

        // Both players hold A for 0.6 s this time, enough to fill both rings and leave the title.
        round.Play("1 pad1.A 1\n1 pad2.A 1\n1.6 pad1.A 0\n1.6 pad2.A 0");
        Assert.Equal("Countdown", round.scene.sceneManager.currentScene);
        Assert.Equal(1, round.Count("Title hidden"));
        Assert.Equal(1, round.Count("Controls hidden"));
        Assert.Equal(1, round.Count("Ready 2 image hidden"));
        Assert.Equal(1, round.Count("Ready 2 frame renderer hidden"));
    }
}
