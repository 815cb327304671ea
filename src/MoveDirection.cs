/*
 * Two orientation values: horizontal is 0 and vertical is 1.
 */
using UnityEngine;

public enum MoveDirection
{
    horizontal = 0,
    vertical = 1
}
