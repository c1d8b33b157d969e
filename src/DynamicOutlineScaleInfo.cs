/*
 * Holds one serializable rule for distance-based outline scaling. ResourceTemplate finds a camera
 * whose layer is in the mask and sets _OutlineScale to the distance divided by the divisor, capped
 * at the maximum.
 */
using System;
using UnityEngine;

[Serializable]
public class DynamicOutlineScaleInfo
{
	[SerializeField]
	private LayerMask _cameraLayerMask;
	[SerializeField]
	private float _maxOutlineScale = 0.5f;
	[SerializeField]
	private float _divisor = 1000f;

	public DynamicOutlineScaleInfo(LayerMask cameraLayerMask, float maxOutlineScale, float divisor)
	{
		this.cameraLayerMask = cameraLayerMask;
		this.maxOutlineScale = maxOutlineScale;
		this.divisor = divisor;
	}

	public LayerMask cameraLayerMask
	{
		get { return _cameraLayerMask; }
		set { _cameraLayerMask = value; }
	}

	public float maxOutlineScale
	{
		get { return _maxOutlineScale; }
		set { _maxOutlineScale = value; }
	}

	public float divisor
	{
		get { return _divisor; }
		set { _divisor = value; }
	}
}
