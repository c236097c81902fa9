/*
 * Runs the game's screen sequence as a string-named state: Title, Countdown, Game, TimesUp,
 * Summary, NameInput, Leaderboard. Assigning currentScene starts that state's coroutine or object,
 * and each coroutine assigns the next state when its wait ends. Update handles only the two
 * transitions that wait on other components: both PlayerReady gauges full on Title, and
 * AlphabetScript.confirmed during NameInput.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SceneManager : MonoBehaviour
{
    [HeaderAttribute("Current Scene")]
    public string _currentScene;

    [HeaderAttribute("Visuals")]
    public GameObject titleImage;
    public GameObject controlsImage;
    public GameObject playerOneReadyUi;
    public GameObject playerTwoReadyUi;
    public GameObject countDownAnimObj;
    public GameObject timesUpAnimObj;
    public AnimationClip countDownClip;
    public AnimationClip TimesUpClip;
    public GameObject timer;
    public GameObject centreLine;
    public GameObject percentagePear;
    public GameObject nameInputSystem;

    /// <summary>
    /// The setter is what starts each state's behaviour, so writing _currentScene directly changes
    /// the state without starting anything. Names with no branch, such as Title, are just stored.
    /// </summary>
    public string currentScene
    {
        get => _currentScene;
        set
        {
            if (value == "Countdown")
            {
                StartCoroutine(WaitForCountdown());
            }

            if (value == "Game")
            {
                print("GAME");
                StartCoroutine(WaitGameTime());
            }


            if (value == "TimesUp")
            {
                print("TimesUp");
                StartCoroutine(WaitTimesUpAnimation());
            }
            if (value == "Summary")
            {
                print("Summary");
                StartCoroutine(WaitSummary());
            }

            if (value == "NameInput")
            {
                print("NameInput");
                nameInputSystem.SetActive(true);
            }

            if (value == "Leaderboard")
            {
                print("Leaderboard");
            }

            _currentScene = value;
        }
    }

    [HeaderAttribute("Players Ready")]
    public bool PlayerOneReady;
    public bool PlayerTwoReady;
    public PlayerReady[] playerReadies;

    void Start()
    {
        currentScene = "Title"; //Current scene is set to Title

    }

    void Update()
    {
        // Expects player one's gauge at index 0 and player two's at index 1.
        PlayerOneReady = playerReadies[0].ready;
        PlayerTwoReady = playerReadies[1].ready;

        if (currentScene == "Title")
        {
            // Runs once: the assignment below leaves Title, so later frames skip this block even
            // though both ready flags stay true.
            if (PlayerOneReady && PlayerTwoReady)
            {
                titleImage.SetActive(false);
                controlsImage.SetActive(false);
                playerOneReadyUi.GetComponent<Image>().enabled = false;
                playerOneReadyUi.GetComponentInParent<SpriteRenderer>().enabled = false;
                playerTwoReadyUi.GetComponent<Image>().enabled = false;
                playerTwoReadyUi.GetComponentInParent<SpriteRenderer>().enabled = false;
                currentScene = "Countdown";
            }
        }

        if (currentScene == "NameInput")
        {
            // Once confirmed, the state moves to Leaderboard, whose setter branch only prints.
            if (nameInputSystem.GetComponent<AlphabetScript>().confirmed)
            {
                currentScene = "Leaderboard";
            }
        }
    }

    IEnumerator WaitForCountdown()
    {
        print("hoahyoh");
        countDownAnimObj.SetActive(true);
        countDownAnimObj.GetComponent<Animator>().Play(countDownClip.name);
        // The countdown lasts exactly the assigned clip's length in seconds.
        yield return new WaitForSeconds(countDownClip.length);
        countDownAnimObj.SetActive(false);
        currentScene = "Game";

    }

    IEnumerator WaitGameTime()
    {
        print("ends in 20 sec");
        timer.SetActive(true);
        centreLine.SetActive(true);
        // Waits a fixed 20 seconds, then also until the Timer reports done, so the game phase ends
        // on whichever comes later.
        yield return new WaitForSeconds(20f);
        while (!timer.GetComponent<Timer>().done)//until the timer has shown 0
        {
            yield return null;
        }
        centreLine.SetActive(false);
        timer.SetActive(false);

        currentScene = "TimesUp";
    }

    IEnumerator WaitTimesUpAnimation()
    {
        timesUpAnimObj.SetActive(true);
        timesUpAnimObj.GetComponent<Animator>().Play(TimesUpClip.name);
        yield return new WaitForSeconds(TimesUpClip.length);
        timesUpAnimObj.SetActive(false);

        currentScene = "Summary";
    }
    IEnumerator WaitSummary()
    {
        percentagePear.SetActive(true);
        yield return new WaitForSeconds(5f);
        percentagePear.SetActive(false);

        currentScene = "NameInput";
    }
}
