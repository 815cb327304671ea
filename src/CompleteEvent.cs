/*
 * Parameterless void callback type with no arguments or return value.
 */
using UnityEngine;

public delegate void CompleteEvent();
