/*
 * Enumerates four movement commands: two translations and two rotations.
 */
using UnityEngine;
using UnityEngine.UI;

public enum ButtonAction
{
    MoveForward,
    MoveBackwards,
    RotateLeft,
    RotateRight
}
