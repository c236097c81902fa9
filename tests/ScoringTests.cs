/*
 * Checks that one join of the halves is scored once and that it brings a fresh pair to the spawn
 * points. It also checks that the summary shows the score's share.
 */
using UnityEngine;
using Xunit;

public class ScoringTests
{
    [Fact]
    public void OneJoinIsScoredOnceAndServesOneFreshPair()
    {
        Round round = new Round();
        round.Play(Round.Ready + Round.Join + "6 pad1.A 0");
        Assert.Equal(1, round.Count("sound Positive at (0.00, 0.00, 0.00)"));
        Assert.Equal(100, round.scene.gameManager.GetScore());
        Assert.True(round.scene.pears[0] == null && round.scene.pears[1] == null);
        GameObject[] pears = GameObject.FindGameObjectsWithTag("Pear");
        // The fresh pair is found by its Pear tag, in controller order, each at its own spawn
        // point.
        Assert.Equal(2, pears.Length);
        for (int i = 0; i < 2; i++)
        {
            Assert.Equal(i, pears[i].GetComponent<PearController>().controllerIndex);
            Assert.Equal(0, Vector3.Distance(round.scene.gameManager.pearSpawns[i].position, pears[i].transform.position));
        }
    }

    [Fact]
    public void TheSummaryFillsToTheScoresShare()
    {
        Round round = new Round();
        // 27 s falls between times-up at 23.43 s and name input at 30.43 s, so the summary is
        // showing.
        round.Play(Round.Ready + Round.Join + "27 pad1.A 0");
        Assert.Equal(100, round.scene.gameManager.GetScore());
        Assert.Equal("Summary", round.scene.sceneManager.currentScene);
        // A score of 100 fills a third of the summary's pear.
        Assert.Equal(1 / 3f, round.scene.percentage.fill, 4);
        Assert.Equal(1, round.Count("Score text: 100"));
    }
}
