/*
 * Component with a single flag, IndiCatDontShowFlag, which starts true.
 */
using UnityEngine;

public class Indicator : MonoBehaviour
{
    public bool IndiCatDontShowFlag = true;
}
