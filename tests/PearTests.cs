/*
 * Checks how a pear half moves after a trigger charge. A short charge sends it to the centre and
 * back. Holding too long spins it out, and it then ignores the trigger for a while. Two halves
 * facing the same way don't join. Contact with skin or with the half's own flesh scores nothing.
 * The splatter effect's line follows the half.
 */
using UnityEngine;
using UnityEngine.VFX;
using Xunit;

public class PearTests
{
    [Fact]
    public void AChargedHalfGoesToTheCentreAndBack()
    {
        Round round = new Round();
        Transform pear = round.scene.pears[0].transform;
        Vector3 start = pear.position;
        round.Play(Round.Ready + "4 pad1.RT 1\n5 pad1.RT 0\n5.5 pad1.A 0");
        Assert.Equal(1, round.Count("pad 1 vibration 0.1 0.1"));
        // The motors fall back to zero at 5 s, the moment the trigger is let go after one second
        // of charge.
        Assert.Equal(5, round.When("pad 1 vibration 0.0 0.0"), 2);
        // Half a second after the release the half sits at the origin.
        Assert.Equal(0, pear.position.magnitude, 4);
        round.Play("7.5 pad1.A 0");
        Assert.Equal(0, Vector3.Distance(start, pear.position), 4);
    }

    [Fact]
    public void AnOverchargedHalfSpinsOutAndStaysPut()
    {
        Round round = new Round();
        Transform pear = round.scene.pears[0].transform;
        Vector3 start = pear.position;
        round.Play(Round.Ready + "4 pad1.RT 1\n9.5 pad1.RT 0\n12 pad1.RT 1\n12.5 pad1.RT 0\n12.7 pad1.A 0");
        Assert.Equal(round.When("Pear 1 Overcharged"), round.When("sound Spinout at (0.00, 0.00, 0.00)"));
        // The overcharge comes 5 s after charging began, so at about 9 s while the trigger is
        // still held, and the spin-out sound plays at that same moment.
        Assert.Equal(5, round.Gap("Charge Started!", "Pear 1 Overcharged"), 1);
        // The charge from 12 to 12.5 s moved nothing: the half is still at its start.
        Assert.Equal(start, pear.position);
        // After spinOutDelay the trigger works again
        round.Play("19.5 pad1.RT 1\n20 pad1.RT 0\n20.2 pad1.A 0");
        Assert.Equal(0, pear.position.magnitude, 4);
    }

    [Fact]
    public void HalvesFacingTheSameWayDoNotJoinAndReturn()
    {
        Round round = new Round();
        // Both halves charge and let go at the same moments, which Round.Join also does, but
        // neither is turned round first.
        round.Play(Round.Ready + "5 pad1.RT 1\n5 pad2.RT 1\n5.5 pad1.RT 0\n5.5 pad2.RT 0\n8 pad1.A 0");
        Assert.Equal(0, round.Count("sound Positive at (0.00, 0.00, 0.00)"));
        Assert.Equal(0, round.scene.gameManager.GetScore());
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(0, Vector3.Distance(round.scene.gameManager.pearSpawns[i].position, round.scene.pears[i].transform.position), 4);
        }
    }

    [Fact]
    public void SkinContactAndTheHalfsOwnFleshScoreNothing()
    {
        Round round = new Round();
        PearController pear = round.scene.pears[0];
        // The cut face against the other half's back
        pear.transform.position = Vector3.zero;
        round.scene.pears[1].transform.position = new Vector3(0, 0, 1.3f);
        // The first point looks back into its own flesh
        pear.points[0].transform.localRotation = Quaternion.Euler(0, 180, 0);
        // Nothing is readied here; this line only runs the scene on for half a second with the
        // halves placed by hand.
        round.Play("0.5 pad3.A 0");
        Assert.False(pear.points[0].IsConnected);
        Assert.True(pear.points[2].IsConnected && pear.points[2].IsSkinConnected);
        Assert.Equal(0, round.scene.gameManager.GetScore());
        Assert.Equal(0, round.Count("sound Positive at (0.00, 0.00, 0.00)"));
    }

    [Fact]
    public void TheSplatterLineFollowsTheHalf()
    {
        Round round = new Round();
        PearController pear = round.scene.pears[0];
        VisualEffect vfx = pear.transform.Find("Splatter").GetComponent<VisualEffect>();
        round.Play(Round.Ready);
        // The line spans 0.2 either side of the half's x, here centred on -3, and moves to centre
        // on 0 once the half has gone in.
        Assert.Equal(new Vector3(-3.2f, 0, 0), vfx.GetVector3("LineStart"));
        Assert.Equal(new Vector3(-2.8f, 0, 0), vfx.GetVector3("LineEnd"));
        round.Play("4 pad1.RT 1\n4.5 pad1.RT 0\n4.8 pad1.A 0");
        Assert.Equal(new Vector3(-0.2f, 0, 0), vfx.GetVector3("LineStart"));
        Assert.Equal(new Vector3(0.2f, 0, 0), vfx.GetVector3("LineEnd"));

        // while the game stays stopped, the effect is played once
        round.scene.gameManager.isGameActive = false;
        for (int i = 0; i < 3; i++)
        {
            Engine.Step();
            Debug.Log("frame");
        }
        Assert.Equal(1, round.Count("Splatter VFX played"));
    }
}
