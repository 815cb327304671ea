/*
 * Internal three-value enum, 0 to 2, not visible outside this assembly.
 */
using UnityEngine;

internal enum GenInterType
{
    GEN_IOS_CN = 0,
    GEN_IOS_EN = 1,
    GEN_ANDROID = 2
}
