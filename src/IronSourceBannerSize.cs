/*
 * Sizes are numbered 1 to 4, so a zero default matches no named member.
 */
using UnityEngine;

public enum IronSourceBannerSize
{
    BANNER = 1,
    LARGE_BANNER = 2,
    RECTANGLE_BANNER = 3,
    TABLET_BANNER = 4
}
