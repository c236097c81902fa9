/*
 * Serializable record of one scoreboard entry, holding six name strings and an integer score.
 */
using UnityEngine;

[System.Serializable]
public struct ScoreboardEntryData
{
    public string entryName;
    public string entryName2;
    public string entryName3;
    public string entryName4;
    public string entryName5;
    public string entryName6;
    public int entryScore;
}
