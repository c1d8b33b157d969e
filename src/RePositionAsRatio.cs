/*
 * Adjusts a UI element's local position once in Awake by comparing GUIManager's UI aspect ratio
 * with a design ratio. On wider UIs it pushes x outward and leaves y unchanged; otherwise it
 * scales y.
 */
using System;
using UnityEngine;

public class RePositionAsRatio : MonoBehaviour
{
	[SerializeField]
	private float screenRatioWidth = 16f;

	[SerializeField]
	private float screenRatioHeight = 9f;

	private void Awake()
	{
		float designRatio = this.screenRatioWidth / this.screenRatioHeight;
		float uiRatio = GUIManager.instance.uiWidth / GUIManager.instance.uiHeight;
		float yScale = designRatio / uiRatio;
		// Example with a 16:9 design and a UI ratio of 2.0: xOffset = 700 * (2.0 / 1.778 - 1) =
		// 87.5, so x = 300 becomes 387.5 and x = -300 becomes -387.5; objects within 10 of the
		// centre keep their x, and FriendChangeGUI always moves right. With a UI ratio of 1.6, y
		// is multiplied by 1.111.
		if (uiRatio > 1.78)
		{
			Vector3 localPosition = base.transform.localPosition;
			if (Mathf.Abs(localPosition.x) > 10f)
			{
				float xOffset = 700f * (uiRatio / designRatio - 1f);
				if (base.gameObject.name.Contains("FriendChangeGUI"))
				{
					localPosition.x += xOffset;
				}
				else
				{
					localPosition.x += ((localPosition.x > 0f) ? xOffset : (-xOffset));
				}
				base.transform.localPosition = localPosition;
			}
			yScale = 1f;
		}
		Vector3 localPosition2 = base.transform.localPosition;
		localPosition2.y *= yScale;
		base.transform.localPosition = localPosition2;
	}
}
