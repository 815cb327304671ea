/*
 * Parameterless void callback type; it passes no status, unlike AuthenticateCallBack.
 */
using UnityEngine;

public delegate void BuyFailed();
