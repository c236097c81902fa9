/*
 * Declares a nested enum naming gamepad buttons, triggers, D-pad directions and stick presses.
 */
using UnityEngine;


public class ControllerManager : MonoBehaviour
{
    public enum ControllerButtonMapping
    {
        Y,B,A,X,START,SELECT,LB,RB,LT,RT,DPADUP,DPADDOWN,DPADLEFT,DPADRIGHT,LEFTANOLOGDOWN,RIGHTANOLOGDOWN
    }


}
