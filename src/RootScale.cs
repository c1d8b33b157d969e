/*
 * Once in Awake, multiplies the object's x scale by the ratio of screen aspect to design aspect,
 * keeping y and z; with a 16:10 design on a 1920x1080 screen, an x scale of 1 becomes 1.111.
 */
using UnityEngine;

public class RootScale : MonoBehaviour
{
	[SerializeField]
	private float _screenRatioWidth = 16f;

	[SerializeField]
	private float _screenRatioHeight = 10f;

	private float screenRatioWidth
	{
		get
		{
			return this._screenRatioWidth;
		}
	}

	private float screenRatioHeight
	{
		get
		{
			return this._screenRatioHeight;
		}
	}

	private void Awake()
	{
		float num = this.screenRatioWidth / this.screenRatioHeight;
		float num2 = (float)Screen.width / (float)Screen.height;
		float x = base.transform.localScale.x * num2 / num;
		Vector3 localScale = base.transform.localScale;
		localScale.x = x;
		base.transform.localScale = localScale;
	}

	private void Start()
	{
	}
}
