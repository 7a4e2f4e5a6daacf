using UnityEngine;

/// <summary>
/// Marks the player, so doors and terminals can find it to move it on arrival.
/// </summary>
public class PlayerIdentifier : MonoBehaviour
{
}
