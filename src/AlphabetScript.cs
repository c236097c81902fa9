/*
 * Runs a two-player, three-letter name entry screen: player one picks letters with a gamepad's
 * D-pad and player two with the W, S, E and Q keys. Each player moves through a chain of stages
 * (first letter, second, third, confirm) held in separate bool flags. Update redraws all six
 * letters, then advances each player's stage on input. Once both players have accepted, it sets
 * confirmed and shows the scoreboard, which SceneManager polls to leave name input.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using XInputDotNetPure;

public class AlphabetScript : MonoBehaviour
{
    /// <summary>
    /// Indices into charArray for player one's three letters. The D-pad handlers wrap them into
    /// 0..25, so the display lookups never go out of range.
    /// </summary>
    private int selectLetter;
    private int selectLetter2;
    private int selectLetter3;

    /// <summary>
    /// Player two's indices, wrapped the same way by the W and S handlers.
    /// </summary>
    private int p2SelectLetter;
    private int p2SelectLetter2;
    private int p2SelectLetter3;

    /// <summary>
    /// The wrap bounds 26 and 25 in Update assume exactly these 26 entries, so changing this
    /// array's length means changing those constants.
    /// </summary>
    public char[] charArray = { 'A', 'B', 'C', 'D', 'E', 'F', 'G', 'H', 'I', 'J', 'K', 'L', 'M', 'N', 'O', 'P', 'Q', 'R', 'S', 'T', 'U', 'V', 'W', 'X', 'Y', 'Z' };

    /// <summary>
    /// Player one's stage flags. selectOne starts true, and each transition clears one flag and
    /// sets another (A forward, B back), so at most one is true and the else-if chain handles a
    /// single stage per frame.
    /// </summary>
    private bool selectOne = true;
    private bool selectTwo;
    private bool selectThree;
    private bool confirmName;
    private bool player1Ready;

    /// <summary>
    /// Player two's stage flags, driven by E (forward) and Q (back) instead of the gamepad.
    /// </summary>
    private bool p2SelectOne = true;
    private bool p2SelectTwo;
    private bool p2SelectThree;
    private bool p2ConfirmName;
    private bool player2Ready;

    /// <summary>
    /// SceneManager reads this every frame while in NameInput; true moves it on to Leaderboard.
    /// </summary>
    public bool confirmed;

    public TextMeshProUGUI displayText;
    public TextMeshProUGUI displayText2;
    public TextMeshProUGUI displayText3;
    public TextMeshProUGUI finalText;

    public TextMeshProUGUI p2DisplayText;
    public TextMeshProUGUI p2DisplayText2;
    public TextMeshProUGUI p2DisplayText3;
    public TextMeshProUGUI p2FinalText;

    public Image confirmation;
    public Image confirmation2;
    public GameObject scoreBoard;
    /// <summary>
    /// playerIndex only means something once playerIndexSet is true. state and prevState hold this
    /// frame's and last frame's pad readings for edge detection.
    /// </summary>
    bool playerIndexSet = false;
    PlayerIndex playerIndex;
    GamePadState state;
    GamePadState prevState;

    void Start()
    {
        gameObject.SetActive(true);
        confirmation.enabled = false;
        confirmation2.enabled = false;
        player1Ready = false;
        player2Ready = false;
        confirmed = false;

    }

    void Update()
    {
        //Gamepad  Integration
        if (!playerIndexSet || !prevState.IsConnected)
        {
            // Rescans only while no pad has been chosen or the chosen one read as disconnected
            // last frame. The lowest connected index of 0 to 3 wins, so with pads at 2 and 3,
            // index 2 is used.
            for (int i = 0; i < 4; ++i)
            {
                PlayerIndex testPlayerIndex = (PlayerIndex)i;
                GamePadState testState = GamePad.GetState(testPlayerIndex);
                if (testState.IsConnected)
                {
                    Debug.Log(string.Format("GamePad found {0}", testPlayerIndex));
                    playerIndex = testPlayerIndex;
                    playerIndexSet = true;
                    break;
                }
            }
        }

        // Order matters: last frame's reading moves to prevState before the new poll, so the
        // checks below compare two consecutive frames.
        prevState = state;
        state = GamePad.GetState(playerIndex);

        //Update displayed letters
        displayText.text = charArray[selectLetter].ToString();
        // Letters are drawn before this frame's input is applied, so a change shows one frame
        // later. The confirm stage reads these texts back to build the name.
        displayText2.text = charArray[selectLetter2].ToString();
        displayText3.text = charArray[selectLetter3].ToString();
        p2DisplayText.text = charArray[p2SelectLetter].ToString();
        p2DisplayText2.text = charArray[p2SelectLetter2].ToString();
        p2DisplayText3.text = charArray[p2SelectLetter3].ToString();

        if (selectOne)
        {
            // A press counts when the button was down last frame and up now, so holding Up
            // advances one letter only. Example: at 25 ('Z') one press gives 26, which wraps to 0
            // ('A').
            if (prevState.DPad.Up == ButtonState.Pressed && state.DPad.Up == ButtonState.Released)
            {
                selectLetter++;

                if (selectLetter >= 26)
                {
                    selectLetter = 0;
                }
            }

            if (prevState.DPad.Down == ButtonState.Pressed && state.DPad.Down == ButtonState.Released)
            {
                // From 0 ('A') a Down press gives -1, which wraps to 25 ('Z').
                selectLetter--;

                if (selectLetter < 0)
                {
                    selectLetter = 25;
                }
            }

            if (prevState.Buttons.A == ButtonState.Pressed && state.Buttons.A == ButtonState.Released)
            {
                // The chosen index is kept, so stepping back later shows the same letter.
                selectOne = false;
                selectTwo = true;
            }
        }

        else if (selectTwo)
        {
            if (prevState.DPad.Up == ButtonState.Pressed && state.DPad.Up == ButtonState.Released)
            {
                selectLetter2++;

                if (selectLetter2 >= 26)
                {
                    selectLetter2 = 0;
                }
            }

            if (prevState.DPad.Down == ButtonState.Pressed && state.DPad.Down == ButtonState.Released)
            {
                selectLetter2--;

                if (selectLetter2 < 0)
                {
                    selectLetter2 = 25;
                }
            }

            if (prevState.Buttons.A == ButtonState.Pressed && state.Buttons.A == ButtonState.Released)
            {
                selectTwo = false;
                selectThree = true;
            }

            if (prevState.Buttons.B == ButtonState.Pressed && state.Buttons.B == ButtonState.Released)
            {
                selectOne = true;
                selectTwo = false;
            }
        }
        else if (selectThree)
        {

            if (prevState.DPad.Up == ButtonState.Pressed && state.DPad.Up == ButtonState.Released)
            {
                selectLetter3++;

                if (selectLetter3 >= 26)
                {
                    selectLetter3 = 0;
                }
            }

            if (prevState.DPad.Down == ButtonState.Pressed && state.DPad.Down == ButtonState.Released)
            {
                selectLetter3--;

                if (selectLetter3 < 0)
                {
                    selectLetter3 = 25;
                }
            }

            if (prevState.Buttons.A == ButtonState.Pressed && state.Buttons.A == ButtonState.Released)
            {
                selectThree = false;
                confirmName = true;
            }

            if (prevState.Buttons.B == ButtonState.Pressed && state.Buttons.B == ButtonState.Released)
            {
                selectTwo = true;
                selectThree = false;
            }
        }

        else if (confirmName)
        {
            // Re-applied every frame in this stage, giving for example "Confirm Name: ABC" from
            // the three displayed letters.
            confirmation.enabled = true;
            finalText.enabled = true;
            finalText.text = "Confirm Name: " + displayText.text + displayText2.text + displayText3.text;

            if (prevState.Buttons.B == ButtonState.Pressed && state.Buttons.B == ButtonState.Released)
            {
                confirmation.enabled = false;
                finalText.enabled = false;
                confirmName = false;
                selectThree = true;
            }

            if (prevState.Buttons.A == ButtonState.Pressed && state.Buttons.A == ButtonState.Released)
            {
                // A marks player one ready but leaves confirmName set, so the prompt stays
                // visible.
                player1Ready = true;
            }
        }

        //Player 2 Name Process

        if (p2SelectOne)
        {
            // Player two uses key releases (GetKeyUp) in place of the pad edge check: W up, S
            // down, E forward, Q back, with the same 0..25 wrap.
            if (Input.GetKeyUp(KeyCode.W))
            {
                p2SelectLetter++;

                if (p2SelectLetter >= 26)
                {
                    p2SelectLetter = 0;
                }
            }

            if (Input.GetKeyUp(KeyCode.S))
            {
                p2SelectLetter--;

                if (p2SelectLetter < 0)
                {
                    p2SelectLetter = 25;
                }
            }

            if (Input.GetKeyUp(KeyCode.E))
            {
                p2SelectOne = false;
                p2SelectTwo = true;
            }
        }

        else if (p2SelectTwo)
        {
            if (Input.GetKeyUp(KeyCode.W))
            {
                p2SelectLetter2++;

                if (p2SelectLetter2 >= 26)
                {
                    p2SelectLetter2 = 0;
                }
            }

            if (Input.GetKeyUp(KeyCode.S))
            {
                p2SelectLetter2--;

                if (p2SelectLetter2 < 0)
                {
                    p2SelectLetter2 = 25;
                }
            }

            if (Input.GetKeyUp(KeyCode.E))
            {
                p2SelectTwo = false;
                p2SelectThree = true;
            }

            if (Input.GetKeyUp(KeyCode.Q))
            {
                p2SelectOne = true;
                p2SelectTwo = false;
            }
        }
        else if (p2SelectThree)
        {

            if (Input.GetKeyUp(KeyCode.W))
            {
                p2SelectLetter3++;

                if (p2SelectLetter3 >= 26)
                {
                    p2SelectLetter3 = 0;
                }
            }

            if (Input.GetKeyUp(KeyCode.S))
            {
                p2SelectLetter3--;

                if (p2SelectLetter3 < 0)
                {
                    p2SelectLetter3 = 25;
                }
            }

            if (Input.GetKeyUp(KeyCode.E))
            {
                p2SelectThree = false;
                p2ConfirmName = true;
            }

            if (Input.GetKeyUp(KeyCode.Q))
            {
                p2SelectTwo = true;
                p2SelectThree = false;
            }
        }

        else if (p2ConfirmName)
        {
            confirmation2.enabled = true;
            p2FinalText.enabled = true;
            p2FinalText.text = "Confirm Name: " + p2DisplayText.text + p2DisplayText2.text + p2DisplayText3.text;

            if (Input.GetKeyUp(KeyCode.Q))
            {
                confirmation2.enabled = false;
                p2FinalText.enabled = false;
                p2ConfirmName = false;
                p2SelectThree = true;
            }

            if (Input.GetKeyUp(KeyCode.E))
            {
                player2Ready = true;
            }
        }

        // Both flags must be set, in either order across frames. After that, confirmed and the
        // scoreboard are set again every frame, since nothing here clears them.
        if (player2Ready && player1Ready)
        {
            confirmed = true;
            scoreBoard.SetActive(true);
        }
    }
}
