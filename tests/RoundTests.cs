/*
 * Follows a round's timeline through the printed lines. It checks the gaps between its scenes, the
 * once-a-second timer, and when the title music stops. It also checks that the script reader
 * rejects bad lines.
 */
using System;
using Xunit;

public class RoundTests
{
    [Fact]
    public void TheRoundRunsThroughItsScenes()
    {
        Round round = new Round();
        round.Play(Round.Ready + "31 pad1.A 0");
        // The countdown lasts 3 s and ends at 3.43 s, where the timer and centre line appear in
        // the same instant.
        Assert.Equal(3, round.Gap("Countdown animation Countdown", "Countdown hidden"), 2);
        Assert.Equal(0, round.Gap("Countdown hidden", "Timer shown"));
        Assert.Equal(0, round.Gap("Countdown hidden", "Centre line shown"));
        Assert.InRange(round.Gap("Timer shown", "TimesUp animation TimesUp"), 20, 20.1);
        Assert.Equal(0, round.Gap("Timer hidden", "TimesUp animation TimesUp"));
        // Times-up shows 20 s later at 23.43 s, the summary 2 s after that, and name input 5 s
        // later at 30.43 s.
        Assert.Equal(2, round.Gap("TimesUp animation TimesUp", "Percentage pear shown"), 2);
        Assert.Equal(5, round.Gap("Percentage pear shown", "Percentage pear hidden"), 2);
        Assert.Equal(0, round.Gap("Percentage pear hidden", "Name input shown"));
        Assert.Equal("NameInput", round.scene.sceneManager.currentScene);
    }

    [Fact]
    public void TheTimerCountsDownOnceASecondToDone()
    {
        Round round = new Round();
        // The timer runs from 3.43 to 23.43 s, so it is not yet done at 23 s but is at 24 s.
        round.Play(Round.Ready + "23 pad1.A 0");
        Assert.False(round.scene.timer.done);
        round.Play("24 pad1.A 0");
        for (int time = 20; time > 0; time--)
        {
            Assert.Equal(1, round.Gap("Time text: " + time, "Time text: " + (time - 1)), 1);
            Assert.Equal(round.When("Time text: " + time), round.When("Time shadow text: " + time));
        }
        Assert.True(round.scene.timer.done);
    }

    [Fact]
    public void TheTitleMusicStopsWhenTheGameStarts()
    {
        Round round = new Round();
        // The game starts at 3.43 s, so by 3.4 s the music still plays; the stop follows "GAME"
        // within 0.02 s.
        round.Play(Round.Ready + "3.4 pad1.A 0");
        Assert.Equal(0, round.Count("Title music stopped"));
        round.Play("4 pad1.A 0");
        Assert.Equal(1, round.Count("Title music stopped"));
        Assert.InRange(round.Gap("GAME", "Title music stopped"), 0, 0.02);
    }

    [Fact]
    public void AScriptLineThatCantBeReadIsNamed()
    {
        FormatException error = Assert.Throws<FormatException>(() => InputScript.Read(new[] { "0 pad1.A 1 # ready", "1 pad5.A 1" }));
        Assert.Contains("line 2", error.Message);
        Assert.Throws<FormatException>(() => InputScript.Read(new[] { "1 pad1.RT 2" }));
    }
}
