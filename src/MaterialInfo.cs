/*
 * Holds serializable outline settings for one material, which ResourceTemplate matches to renderer
 * materials by name: one outline width per MaterialMode slot, plus an outline color.
 */
using System;
using UnityEngine;

[Serializable]
public class MaterialInfo
{
	[SerializeField]
	private GameObject _owner;
	[SerializeField]
	private Material _material;
	[SerializeField]
	private string _materialName;
	[SerializeField]
	private float[] _outlineWidth = new float[(int)ResourceTemplate.MaterialMode.MaxNum] { -1f, -1f, -1f };
	[SerializeField]
	private Color _outlineColor = new Color(0.2f, 0.2f, 0.2f);

	public GameObject owner
	{
		get { return _owner; }
		set { _owner = value; }
	}

	public Material material
	{
		get { return _material; }
		set { _material = value; }
	}

	public string materialName
	{
		get { return _materialName; }
		set { _materialName = value; }
	}

	public float[] outlineWidth
	{
		get { return _outlineWidth; }
		set { _outlineWidth = value; }
	}

	public Color outlineColor
	{
		get { return _outlineColor; }
		set { _outlineColor = value; }
	}

	public float GetOutlineWidth(int index)
	{
		// Out-of-range indexes, including None (-1) and AlreadyApplied (-2), read as 0.
		// SetOutlineWidth and IncreaseOutlineWidth index the array directly, so an out-of-range
		// index throws.
		return ((index < 0) || (index >= outlineWidth.Length)) ? 0.0f : outlineWidth[index];
	}

	public void SetOutlineWidth(int index, float width)
	{
		outlineWidth[index] = width;
	}

	public void IncreaseOutlineWidth(int index, float ratio)
	{
		outlineWidth[index] *= ratio;
	}
}
