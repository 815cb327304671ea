/*
 * Callback type that receives a single float argument t.
 */
using UnityEngine;

public delegate void UpdateEvent(float t);
