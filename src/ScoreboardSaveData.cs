/*
 * Serializable container for a list of scoreboard entries, which starts out empty.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ScoreboardSaveData
{
    public List<ScoreboardEntryData> highscores = new List<ScoreboardEntryData>();
}
