/*
 * Pins the object horizontally at a fixed margin from the left or right edge of a design-width
 * area that is stretched to the current screen aspect. RePosition runs on every enable and can be
 * called again after marginX or isLeft change. It rewrites only localPosition.x, keeping y and z,
 * and then raises OnRePositionCompleteEvent so listeners can follow up.
 */
using UnityEngine;

public class MarginPosition : MonoBehaviour
{
	public delegate void OnRePositionCompleteHandler();

	[SerializeField]
	private float _marginX;

	[SerializeField]
	private float _screenRatioWidth = 16f;

	[SerializeField]
	private float _screenRatioHeight = 10f;

	[SerializeField]
	private float _screenWidth = 1280f;

	[SerializeField]
	private bool _isLeft = true;

	public event MarginPosition.OnRePositionCompleteHandler OnRePositionCompleteEvent;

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

	private float screenWidth
	{
		get
		{
			return this._screenWidth;
		}
	}

	public float marginX
	{
		get
		{
			return this._marginX;
		}
		set
		{
			this._marginX = value;
		}
	}

	public bool isLeft
	{
		get
		{
			return this._isLeft;
		}
		set
		{
			this._isLeft = value;
		}
	}

	private void Awake()
	{
	}

	private void OnEnable()
	{
		this.RePosition();
	}

	public void RePosition()
	{
		// Example: a 16:10 design ratio is 1.6 and a 1920x1080 screen is 1.778, so widthScale is
		// 1.111, scaledWidth is 1422.2 and a margin of 50 becomes 55.6, giving x = -655.5 on the
		// left or 655.5 on the right.
		float designRatio = this.screenRatioWidth / this.screenRatioHeight;
		float screenRatio = (float)Screen.width / (float)Screen.height;
		float widthScale = screenRatio / designRatio;
		Vector3 localPosition = base.transform.localPosition;
		float scaledWidth = this.screenWidth * widthScale;
		float scaledMargin = this.marginX * widthScale;
		if (this.isLeft)
		{
			localPosition.x = -scaledWidth / 2f + scaledMargin;
		}
		else
		{
			localPosition.x = scaledWidth / 2f - scaledMargin;
		}
		base.transform.localPosition = localPosition;
		// Raised after every reposition, including the one run from OnEnable.
		if (this.OnRePositionCompleteEvent != null)
		{
			this.OnRePositionCompleteEvent();
		}
	}
}
