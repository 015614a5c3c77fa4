/*
 * Flight component whose only state is changFlag, set by the change command.
 */
using UnityEngine;

public class FlightSystem : MonoBehaviour
{
    public bool changFlag;
}
