/*
 * Crosshair component whose only state is CrossHairShowFalg, starting true.
 */
using UnityEngine;

public class modernID : MonoBehaviour
{
    public bool CrossHairShowFalg = true;
}
