/*
 * Adds one result to the saved high scores and shows them. Start loads scoreboard.json, or starts
 * an empty list, builds an entry from both players' letters and the game's score, inserts it in
 * descending score order, writes the file and lists every entry.
 */
using System.IO;
using TMPro;
using UnityEngine;

public class Scoreboard : MonoBehaviour
{
    public AlphabetScript alphabetScript;
    public TextMeshProUGUI scoreText;

    void Start()
    {
        //load the saved high scores, or start a new list
        string path = Path.Combine(Application.persistentDataPath, "scoreboard.json");
        ScoreboardSaveData saveData = File.Exists(path) ? JsonUtility.FromJson<ScoreboardSaveData>(File.ReadAllText(path)) : new ScoreboardSaveData();

        //add both names and the score
        ScoreboardEntryData entry = new ScoreboardEntryData();
        entry.entryName = alphabetScript.displayText.text;
        entry.entryName2 = alphabetScript.displayText2.text;
        entry.entryName3 = alphabetScript.displayText3.text;
        entry.entryName4 = alphabetScript.p2DisplayText.text;
        entry.entryName5 = alphabetScript.p2DisplayText2.text;
        entry.entryName6 = alphabetScript.p2DisplayText3.text;
        entry.entryScore = (int)GameManager.Instance.GetScore();

        //keep the highest score first
        int i = 0;
        // Stops after every entry with an equal or higher score, so ties keep the older entry
        // first: with 90 and 70 saved, a new 70 goes third.
        while (i < saveData.highscores.Count && saveData.highscores[i].entryScore >= entry.entryScore)
        {
            i++;
        }
        saveData.highscores.Insert(i, entry);
        File.WriteAllText(path, JsonUtility.ToJson(saveData));

        //show one line an entry
        string lines = "";
        foreach (ScoreboardEntryData e in saveData.highscores)
        {
            // Each line starts with a newline, so the text begins with an empty line.
            lines += "\n" + e.entryName + e.entryName2 + e.entryName3 + " " + e.entryName4 + e.entryName5 + e.entryName6 + " " + e.entryScore;
        }
        scoreText.text = lines;
    }
}
