// Stand-in for the ad service, which can't be had here: it shows no ad and logs which ad sequence
// the game asked for.
using UnityEngine;

public class AdManager
{
    public static AdManager Instance = new AdManager();

    public void ShowSequence(int sequence)
    {
        Debug.Log("ad sequence " + sequence + " asked for, no ad shown");
    }
}
