/*
 * Two banner alignment choices, implicitly numbered 0 and 1.
 */
using UnityEngine;

public enum BannerAlign
{
    BOTTOM_Y_0,
    BOTTOM_Y_15
}
