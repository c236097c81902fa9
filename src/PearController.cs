using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using XInputDotNetPure;

public class PearController : MonoBehaviour
{
    //states
    private bool isPearAbleToMove = true;

    [HeaderAttribute("Controller Settings")]
    public int controllerIndex = 0;

    Vector2 movementDelta = Vector2.zero;

    float acceleration = 5.0f;
    float drag = 0.2544343f;

    [HeaderAttribute("Detection Points")]
    public CollisionCaster[] points;

    Vector3 startingPosition;

    //charge state
    float chargeTimer = 0;
    float chargePower = 0;//0-1

    bool isMoving = false;

    private void Start()
    {
        startingPosition = transform.position;//cache the starting point
    }

    void ResetPear()//reset/stop the pear from moving
    {
        StopAllCoroutines();
        ToggleVibration((PlayerIndex)controllerIndex, 0, 0);
        chargeTimer = 0;
        chargePower = 0;
        
    }

    void PearSkinTouchDetection()
    {
        //lock current state down
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i].IsSkinConnected )//if the pear skin is in contact
            {
                StopAllCoroutines();
                ResetPear();//reset/stop the pear from moving
                StartCoroutine(MoveTowardsStartingPoint(GameManager.Instance.maxOutMovementTime));
            }
        }
    }

    public void DisablePear()//disable the pear
    {
        isPearAbleToMove = false;
        StopAllCoroutines();//stop any coroutine
    }

    // Update is called once per frame
    void Update()
    {
        if (isPearAbleToMove && !isMoving)
        {
            //get controller state
            GamePadState state = GamePad.GetState((PlayerIndex)controllerIndex);

            //if the controller is connected
            if (state.IsConnected)
            {
                if(chargeTimer >= GameManager.Instance.maxChargeTime)//if the player had overcharged
                {//special effect and spinout
                    isPearAbleToMove = false;
                    Debug.Log(gameObject.name + " Overcharged");

                    //stop vibration
                    ResetPear();//reset/stop the pear from moving                                
                    //play soundeffect here
                    SoundController.Instance.PlaySoundEffect(Vector3.zero, "Feedback", "Spinout");//play spinout sound
                    StartCoroutine(MoveDelay(GameManager.Instance.spinOutDelay));//start the spin out/move delay functionalites


                }
                else
                {
                    if(state.Triggers.Right > 0.1f)//if the controller is being pressed
                    {
                        Debug.Log("Charge Started!");
                        if (chargeTimer >= 0.01f)
                        {
                            //trigger vibration
                            ToggleVibration((PlayerIndex)controllerIndex, chargePower, chargePower);

                            chargeTimer += Time.deltaTime;//add o charge
                        }
                        else
                        {
                            //start charge anim time
                            StartCoroutine(PowerLerp(GameManager.Instance.maxChargeTime));
                            chargeTimer += 0.01f;

                        }
                    }
                    else if (chargeTimer > 0)//if there is a charge
                    {
                        //reset vibration
                        ToggleVibration((PlayerIndex)controllerIndex, 0, 0);
                        chargeTimer = 0;
                        StopAllCoroutines();//stop the old Ienuumerator;
                        StartCoroutine(MoveTowardsCentre(GameManager.Instance.maxInMovementTime));//start the lerping function
                        isPearAbleToMove = false;
                        isMoving = true;
                    }
                    else
                    {
                        //reset charge and stop vibration 
                        ToggleVibration((PlayerIndex)controllerIndex, 0, 0);
                        chargeTimer = 0;
                        StopAllCoroutines();//stop the old Ienuumerator;
                    }
                    //free spin
                    RotatedRelativeToCamera(new Vector2(state.ThumbSticks.Right.X * acceleration, state.ThumbSticks.Right.Y * acceleration));


                    RotatedRelativeToPear(new Vector2(state.ThumbSticks.Left.X * acceleration, state.ThumbSticks.Left.Y * acceleration));
                }
            }
        }

        //pear connection completed
        for (int i = 0; i < points.Length; i++)
        {
            if (points[i].IsConnected && !points[i].IsSkinConnected)//if there has been a connection
            {
                isPearAbleToMove = false;
                DisablePear();
                StopAllCoroutines();//stop any coroutine
                GameManager.Instance.SaveAndExitLevel();//save and try to exit lecel
                break;
            }
        }
    }

    void CompletePear()
    {
    }

    IEnumerator MoveTowardsCentre(float maxTime)
    {
        //scale time based on power

        maxTime *= Mathf.Clamp(Mathf.Pow(0.1f,chargePower), GameManager.Instance.minChargeMultiplier, 1);
        float time = 0;
        while(time < maxTime)
        {
           
            transform.position = Vector3.Lerp(startingPosition, GameManager.Instance.gameObject.transform.position, GameManager.Instance.movementCurveInwards.Evaluate(time / maxTime));//lerp me to the centre

            time += Time.deltaTime;//increment time


            yield return new WaitForEndOfFrame();
        }
        time = 0;//reset the time
        while (time < GameManager.Instance.maxWaitTimeInCentre)//for the wait time
        {
            //wait in here
            time += Time.deltaTime;//increment time
            yield return new WaitForEndOfFrame();
        }

        //move me back to the starting point
        if(!GameManager.Instance.syncedTime)
        {
            StartCoroutine(MoveTowardsStartingPoint(GameManager.Instance.maxOutMovementTime));//start the lerping function
        }
        else
        {//time doesnt reset this turn
            isPearAbleToMove = true;
            isMoving = false;
        }
    }

    IEnumerator MoveTowardsStartingPoint(float maxTime)
    {
        float time = 0;
        //play spin out sound
        SoundController.Instance.PlaySoundEffect(Vector3.zero, "Feedback", "Spinout");//play spinout sound

        while (time < maxTime)
        {
            transform.position = Vector3.Lerp(GameManager.Instance.gameObject.transform.position, startingPosition, GameManager.Instance.movementCurveOutwards.Evaluate(time / maxTime));//lerp me to the starting point

            time += Time.deltaTime;//increment time

            SpinPlayerRandom();

            yield return null;
        }
        isPearAbleToMove = true;
        isMoving = false;
        yield return null;
    }

    IEnumerator PowerLerp(float maxTime)
    {
        float time = 0;
        while (time < maxTime)
        {
            chargePower = Mathf.Lerp(0, 1, time / maxTime);//lerp in the charge power
            time += Time.deltaTime;//increment the time
            yield return null;
        }
        yield return null;//end
    }

    IEnumerator MoveDelay(float maxTime)
    {
        isPearAbleToMove = false;
        float time = 0;
        while (time < maxTime)//spin the player delay
        {
            time += Time.deltaTime;
            SpinPlayerRandom();

            yield return null;
        }


        isPearAbleToMove = true;
    }

    public void SpinPlayerRandom()//spins the pear randomly
    {
        RotatedRelativeToPear(new Vector2(Random.Range(10,GameManager.Instance.maxSpinForce), Random.Range(10, GameManager.Instance.maxSpinForce)));
        RotatedRelativeToCamera(new Vector2(Random.Range(10, GameManager.Instance.maxSpinForce), Random.Range(10, GameManager.Instance.maxSpinForce)));
    }

    public float GetConnectedPercentage()//gets the total percentage of completed points
    {
        float connectedPoints = 0;
        //cache up total number of connected points
        for (int i = 0; i < points.Length; i++)
        {
            if(points[i].IsConnected)
            {
                connectedPoints += 1;
            }
        }
        Debug.Log(connectedPoints + " : " + points.Length);
        return (connectedPoints / points.Length) *100f;
    }


    //rotates the player
    public void RotatedRelativeToCamera(Vector2 rotation)
    {
        transform.RotateAround(Vector3.down, rotation.x * Time.deltaTime);

    }

    public void RotatedRelativeToPear(Vector2 rotation)
    {
        transform.RotateAround(Vector3.forward, rotation.y * Time.deltaTime);

    }

    //vibration controller
    public void ToggleVibration(PlayerIndex index, float leftMotor, float rightMotor)//toggle controller vibbration
    {
        GamePad.SetVibration(index, leftMotor, rightMotor);
    }
}
