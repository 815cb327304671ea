/*
 * Callback receiving an untyped object, which receivers must cast themselves.
 */
using UnityEngine;

public delegate void WebDownloadCallback(object obj);
