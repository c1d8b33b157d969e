using UnityEngine;

/// <summary>
/// Base of the things placed on a map tile's game object (portals).
/// </summary>
public class GameMapDecoration : MonoBehaviour
{
}
