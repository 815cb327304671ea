// Stand-in for the analytics plug-in (global TrackEvent), written from the calls in src/. Prints
// one line for each call.
using UnityEngine;

public static class TrackEvent
{
    public static void Track(string eventId, string label, string value)
    {
        Debug.Log("[Track] " + eventId + " " + label + " " + value);
    }

    public static void TrackInterShow(AdInterType inter)
    {
        Debug.Log("[Track] interstitial show " + inter);
    }

    public static void TrackVideoShow(AdVideoType video)
    {
        Debug.Log("[Track] video show " + video);
    }
}
