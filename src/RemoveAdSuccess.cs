/*
 * Parameterless void callback type taking no arguments.
 */
using UnityEngine;

public delegate void RemoveAdSuccess();
