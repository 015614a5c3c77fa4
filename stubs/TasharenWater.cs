// Stand-in for the water asset's script, which can't be had here.
using UnityEngine;

public class TasharenWater : MonoBehaviour
{
    public bool inCamMeiYou;
}
