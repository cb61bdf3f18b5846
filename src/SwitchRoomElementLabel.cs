using UnityEngine;

/// <summary>
/// Label of a room-element switch button. Nothing in the game reads or drives it.
/// </summary>
public class SwitchRoomElementLabel : MonoBehaviour
{
}
