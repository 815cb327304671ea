/*
 * Parameterless void callback type with no arguments.
 */
using UnityEngine;

public delegate void VideoCallback();
