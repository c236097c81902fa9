/*
 * Plays two rounds that share one data folder. The second round must find the first round's saved
 * score and store both, highest first, in scoreboard.json.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class ScoreboardTests
{
    [Fact]
    public void HighScoresAreSavedHighestFirstForTheNextRun()
    {
        string folder = Directory.CreateTempSubdirectory().FullName;
        // Giving both rounds the same folder lets the second load the scores the first one saved.
        Round first = new Round(folder);
        first.Play(Round.Ready + Round.Taps(31, "pad1.A", "pad1.A", "pad1.A", "pad1.A") + Round.Taps(31, "key.E", "key.E", "key.E", "key.E") + "33 pad1.A 0");
        Round second = new Round(folder);
        second.Play(Round.Ready + Round.Join + Round.Taps(31, "pad1.Up", "pad1.A", "pad1.A", "pad1.A", "pad1.A")
            + Round.Taps(31, "key.S", "key.E", "key.E", "key.E", "key.E") + "33 pad1.A 0");

        Assert.Equal("Leaderboard", second.scene.sceneManager.currentScene);
        ScoreboardSaveData saved = JsonUtility.FromJson<ScoreboardSaveData>(File.ReadAllText(Path.Combine(Application.persistentDataPath, "scoreboard.json")));
        string[] entries = saved.highscores.Select(e => e.entryName + e.entryName2 + e.entryName3 + e.entryName4 + e.entryName5 + e.entryName6 + " " + e.entryScore).ToArray();
        // Each entry is the first player's three letters and then the second's, so Up turns A to B
        // and S turns A round to Z; the joined round's 100 sorts ahead of the first round's 0.
        Assert.Equal(new[] { "BAAZAA 100", "AAAAAA 0" }, entries);
    }
}
