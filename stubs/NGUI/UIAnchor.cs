// Stand-in for NGUI's UIAnchor: pins its object to a side of the screen, moved by a pixel offset;
// placing it is the renderer's layout, the offset is kept (written from the game's calls).
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
	public Vector2 pixelOffset = Vector2.zero;
}
