using UnityEngine;

public class modernID : MonoBehaviour
{
    public bool CrossHairShowFalg = true;
    public bool IndiCatDontShowFlag;
}
