/*
 * Shows a hold-to-ready gauge: while the player's A button is held the Image fill grows by
 * fillRate each frame, and on release it drains toward zero. Once the fill reaches 1, ready is set
 * and nothing here clears it. SceneManager reads ready on the title screen.
 */
using UnityEngine;
using UnityEngine.UI;
using XInputDotNetPure;

public class PlayerReady : MonoBehaviour
{
    public int playerNumber;
    public float fillRate = 0.04f;
    public float fill;
    public bool ready;
    GamePadState controller;

    void Start()
    {
        
    }

    void Update()
    {
        Identity();
        Fill();
    }

    /// <summary>
    /// Only player numbers 1 and 2 map to pads One and Two.
    /// </summary>
    void Identity()
    {
        if (playerNumber == 1)
        {
            controller = GamePad.GetState(PlayerIndex.One);
        }

        if (playerNumber == 2)
        {
            controller = GamePad.GetState(PlayerIndex.Two);
        }
    }

    void Fill()
    {
        GetComponent<Image>().fillAmount = fill;

        if (fill < 1.00f)
        {
            if (controller.Buttons.A == ButtonState.Pressed)
            {
                fill += fillRate;
            }
            else
            {
                // Draining stops at zero: a remainder below fillRate, such as 0.02 with rate 0.04,
                // is cleared instead of going negative.
                if (fill >= fillRate)
                {
                    fill -= fillRate;
                }

                if(fill < fillRate)
                {
                    fill = 0.00f;
                }

            }
        }
        else if (fill == 1)
        {
            fill = 1;
            ready = true;
        }

        // Overshoot from the last step is clamped to 1, so the next frame's exact comparison with
        // 1 succeeds and sets ready.
        if (fill > 1) 
        {
            fill = 1;
        }
    }
}
