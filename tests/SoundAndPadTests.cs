/*
 * Checks the pooled sound sources, the clip lookup by category and name, and the pad test scene's
 * use of the motors, colour and turn.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundAndPadTests
{
    [Fact]
    public void SoundsPlayOnPooledSources()
    {
        Round round = new Round();
        round.Play("0 pad4.A 0");
        SoundController sounds = round.scene.soundController;
        sounds.PlaySoundEffect(new Vector3(1, 2, 3), "Interaction", "Positive");
        sounds.PlaySoundEffect(Vector3.zero, "Feedback", "Spinout");
        Assert.Equal(1, round.Count("sound Positive at (1.00, 2.00, 3.00)"));
        Assert.Equal(1, round.Count("sound Spinout at (0.00, 0.00, 0.00)"));
        // Both clips end after 0.5 s and their sources go back to the pool
        round.Play("1 pad4.A 0");
        // Each play instantiates an active source, which prints no "shown"; the two are hidden
        // when their clips end.
        Assert.Equal(2, round.Count("AudioSource(Clone) hidden"));
        sounds.PlaySoundEffect(Vector3.zero, "Interaction", "Positive");
        // The third sound reactivates a pooled source, printing "shown" once, instead of making a
        // new one.
        Assert.Equal(1, round.Count("AudioSource(Clone) shown"));

        Assert.Equal("Spinout", sounds.GetSoundEffect("Feedback", "Spinout").name);
        // Positive is filed under Interaction, so looking it up under Feedback finds nothing.
        Assert.Null(sounds.GetSoundEffect("Feedback", "Positive"));
        Assert.Null(sounds.GetSoundEffect("Music", "Spinout"));
    }

    [Fact]
    public void ThePadTestDrivesTheMotorsTheColourAndTheTurn()
    {
        Round round = new Round(padTest: true);
        round.Play("0 pad1.LT 0.5\n0 pad1.RT 1\n0.5 pad1.A 1\n");
        // The left trigger at 0.5 and the right at 1 drive the left and right motors.
        Assert.Equal(1, round.Count("pad 1 vibration 0.5 1.0"));
        Assert.Single(round.lines, line => line.Contains("Cube colour"));
        round.Play("1 pad1.A 0\n1 pad1.LX 1\n2 pad1.LX 0");
        Assert.Equal(1, round.Count("Cube colour RGBA(1.00, 1.00, 1.00, 1.00)"));
        // 25 degrees a second about the vertical
        Assert.Equal(System.Math.Sin(25 * System.Math.PI / 180), round.cube.transform.forward.x, 4);
    }
}
