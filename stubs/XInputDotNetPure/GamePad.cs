// Stand-in for XInputDotNet's gamepads: GetState gives the state the host last fed for a pad
// (disconnected, all Released, until fed); SetVibration keeps the motors' values and prints them to
// a tenth when they change.
using UnityEngine;

namespace XInputDotNetPure
{
    public enum PlayerIndex
    {
        One,
        Two,
        Three,
        Four
    }

    public enum ButtonState
    {
        Released,
        Pressed
    }

    /// <summary>
    /// Only A and B here, while the library's GamePadButtons also has X, Y, Start, Back, the
    /// shoulders and the stick clicks.
    /// </summary>
    public struct GamePadButtons
    {
        public ButtonState A;
        public ButtonState B;
    }

    /// <summary>
    /// Only Up and Down here, while the library's DPad also has Left and Right.
    /// </summary>
    public struct GamePadDPad
    {
        public ButtonState Up;
        public ButtonState Down;
    }

    public struct GamePadTriggers
    {
        public float Left;
        public float Right;
    }

    public struct GamePadThumbSticks
    {
        public StickValue Left;
        public StickValue Right;

        public struct StickValue
        {
            public float X;
            public float Y;
        }
    }

    public struct GamePadState
    {
        public bool IsConnected;
        public GamePadButtons Buttons;
        public GamePadDPad DPad;
        public GamePadTriggers Triggers;
        public GamePadThumbSticks ThumbSticks;
    }

    public static class GamePad
    {
        static GamePadState[] states = new GamePadState[4];
        static string[] motors = new string[4];

        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return states[(int)playerIndex];
        }

        // The host's part: what the pad reads now
        public static void SetState(PlayerIndex playerIndex, GamePadState state)
        {
            states[(int)playerIndex] = state;
        }

        public static void SetVibration(PlayerIndex playerIndex, float leftMotor, float rightMotor)
        {
            string felt = "pad " + ((int)playerIndex + 1) + " vibration " + Engine.Tenth(leftMotor) + " " + Engine.Tenth(rightMotor);
            if (felt != motors[(int)playerIndex])
            {
                Engine.Show(felt);
            }
            motors[(int)playerIndex] = felt;
        }

        internal static void Clear()
        {
            for (int i = 0; i < 4; i++)
            {
                states[i] = new GamePadState();
                motors[i] = "pad " + (i + 1) + " vibration 0.0 0.0";
            }
        }
    }
}
