// Stand-in for 2D Toolkit's tk2dCameraAnchor: keeps its object at one of nine points of a
// camera's orthographic view (written from the game's calls).
using UnityEngine;

public class tk2dCameraAnchor : MonoBehaviour
{
	[SerializeField] Camera anchorCamera;
	[SerializeField] tk2dBaseSprite.Anchor anchorPoint = tk2dBaseSprite.Anchor.UpperLeft;

	public Camera AnchorCamera
	{
		get { return anchorCamera; }
		set { anchorCamera = value; }
	}

	public tk2dBaseSprite.Anchor AnchorPoint
	{
		get { return anchorPoint; }
		set { anchorPoint = value; }
	}

	// Only x and y follow the camera; the object keeps its own depth.
	void LateUpdate()
	{
		if (anchorCamera == null)
		{
			return;
		}
		int point = (int)anchorPoint;
		float halfHeight = anchorCamera.orthographicSize;
		float halfWidth = halfHeight * Screen.width / Screen.height;
		Vector3 center = anchorCamera.transform.position;
		Vector3 position = transform.position;
		position.x = center.x + (point % 3 - 1) * halfWidth;
		position.y = center.y + (1 - point / 3) * halfHeight;
		transform.position = position;
	}
}
