/*
 * A coroutine counts down once per second from maxTime to zero. Each frame, the value is written
 * to a text mesh and its shadow, and done is set once the count reaches zero.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Timer : MonoBehaviour
{
    public int maxTime = 20;
    public int time;
    public bool done = false;

    public TextMesh text;
    public TextMesh shadowText;

    void Start()
    {
        time = maxTime;

        StartCoroutine(Countdown());
    }

    void Update()
    {
        if(time == 0)
        {
            done = true;
        }

        text.text = time.ToString();
        shadowText.text = time.ToString();
    }

    IEnumerator Countdown()
    {
        while(time > 0)
        {
            yield return new WaitForSeconds(1);
            time--;
        }
    }
}
