/*
 * Click error codes 0 to 3, kept in their own namespace.
 */
using UnityEngine;

namespace ChartboostSDK
{
    public enum CBClickError
    {
        UriInvalid = 0,
        UriUnrecognized = 1,
        AgeGateFailure = 2,
        Internal = 3
    }
}
