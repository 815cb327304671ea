/*
 * Parameterless void callback type that carries no result data.
 */
using UnityEngine;

public delegate void BuyComplete();
