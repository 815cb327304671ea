/*
 * Two callback kinds with explicit values 0 and 1.
 */
using UnityEngine;

public enum CallbackType
{
    RewardCallBack = 0,
    ReliveCallBack = 1
}
