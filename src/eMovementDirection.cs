/*
 * Serializable four-way direction: Up 0, Down 1, Left 2, Right 3.
 */
using UnityEngine;

[System.Serializable]
public enum eMovementDirection
{
    Up = 0,
    Down = 1,
    Left = 2,
    Right = 3
}
