// Stand-in for the store rating prompt (global Rate), written from the call in
// src/GameOnUIButtonmanager.cs. Prints one line; holds no state.
using UnityEngine;

public class Rate
{
    public static readonly Rate instance = new Rate();

    public void RateStar()
    {
        Debug.Log("[Rate] rating prompt shown");
    }
}
