using UnityEngine;
using XInputDotNetPure; // Required in C#

public class XInputTestCS : MonoBehaviour
{
    bool playerIndexSet = false;
    PlayerIndex playerIndex;
    GamePadState state;
    GamePadState prevState;

    void FixedUpdate()
    {
        // Trigger values from 0 to 1 drive the left and right vibration motors every physics step.
        GamePad.SetVibration(playerIndex, state.Triggers.Left, state.Triggers.Right);
    }

    // Update is called once per frame 
    void Update()
    {
        // Rescans all four slots when no pad is known or the last read showed it disconnected. The
        // loop does not break, so the highest connected index wins.
        if (!playerIndexSet || !prevState.IsConnected)
        {
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                if (GamePad.GetState(testPlayerIndex).IsConnected)
                {
                    Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                }
            }
        }

        // The old state must be saved before the new read so the button checks below compare
        // consecutive frames.
        prevState = state;
        state = GamePad.GetState(playerIndex);

        /* 
        Check if the A button was just pressed. This compares the current	
        state to the previous state and ensures it only triggers once per
        press of the button. 
        */
        if (prevState.Buttons.A == ButtonState.Released && state.Buttons.A == ButtonState.Pressed)
        {
            GetComponent<Renderer>().material.color = new Color(
                Random.value,
                Random.value,
                Random.value,
                1);
        }

        /* 	
        Compares the current state to the previous state to determine if the
        A button was just released. 
        */
        if (prevState.Buttons.A == ButtonState.Pressed && state.Buttons.A == ButtonState.Released)
        {
            GetComponent<Renderer>().material.color = new Color(1, 1, 1, 1);
        }

        // Full stick deflection turns the object 25 degrees per second about Y. For example, X =
        // 0.5 gives 12.5 degrees per second.
        transform.localRotation *= Quaternion.Euler(0, state.ThumbSticks.Left.X * 25 * Time.deltaTime, 0);
    }
}
