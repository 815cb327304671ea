/*
 * Callback signature that reports an authentication outcome as one bool.
 */
using UnityEngine;

public delegate void AuthenticateCallBack (bool success); 
