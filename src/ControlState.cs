/*
 * Seven touch-control states, from waiting for touches to moving, zooming and rotating.
 */
using System;

[Serializable]
public enum ControlState
{
    WaitingForFirstTouch,
    WaitingForSecondTouch,
    MovingCharacter,
    WaitingForMovement,
    ZoomingCamera,
    RotatingCamera,
    WaitingForNoFingers,
}
