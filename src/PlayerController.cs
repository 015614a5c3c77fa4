/*
 * Player component whose only state is an Active flag, starting true.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public bool Active = true;
}
