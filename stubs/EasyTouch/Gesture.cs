// Stand-in for EasyTouch's Gesture: the screen positions and pinch amount handed to gesture events
// (written from the game's calls).
using UnityEngine;

public class Gesture
{
	public Vector2 position;
	public Vector2 startPosition;
	public Vector2 deltaPosition;
	public float deltaPinch;
}
