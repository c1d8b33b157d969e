// Stand-in for NGUI's UIPanel: the group that widgets are drawn in. It keeps its depth, alpha, clip
// region and offset and the render queue its draw call gets; drawing is the renderer's
// (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue
	{
		Automatic,
		StartAt,
		Explicit,
	}

	private static readonly List<UIPanel> list = new List<UIPanel>();

	public RenderQueue renderQueue = RenderQueue.Automatic;
	public int startingRenderQueue = 3000;

	[SerializeField] protected float mAlpha = 1f;
	[SerializeField] protected int mDepth;
	[SerializeField] protected Vector4 mClipRange;
	[SerializeField] protected Vector2 mClipOffset;

	private readonly List<UIDrawCall> mDrawCalls = new List<UIDrawCall>();

	public float alpha
	{
		get { return mAlpha; }
		set { mAlpha = Mathf.Clamp01(value); }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	/// <summary>The clip rectangle: x, y its centre, z, w its width and height (0 = no clipping).</summary>
	public Vector4 baseClipRegion
	{
		get { return mClipRange; }
		set { mClipRange = value; }
	}

	/// <summary>How far the content is scrolled within the clip region.</summary>
	public Vector2 clipOffset
	{
		get { return mClipOffset; }
		set { mClipOffset = value; }
	}

	/// <summary>The width of the visible area.</summary>
	public float width
	{
		get { return GetViewSize().x; }
	}

	/// <summary>The size of the visible area: the clip region, or the whole screen without clipping.</summary>
	public Vector2 GetViewSize()
	{
		if (mClipRange.z > 0f && mClipRange.w > 0f)
		{
			return new Vector2(mClipRange.z, mClipRange.w);
		}
		return NGUITools.screenSize;
	}

	/// <summary>The panel's draw call, with the render queue it gets: its starting queue when set,
	/// else after the panels of lower depth from 3000.</summary>
	public List<UIDrawCall> drawCalls
	{
		get
		{
			Refresh();
			return mDrawCalls;
		}
	}

	/// <summary>Rebuilds the panel's draw call.</summary>
	public void Refresh()
	{
		int queue = startingRenderQueue;
		if (renderQueue == RenderQueue.Automatic)
		{
			queue = 3000;
			for (int i = 0; i < list.Count; ++i)
			{
				if (list[i] != this && list[i].mDepth < mDepth)
				{
					++queue;
				}
			}
		}
		if (mDrawCalls.Count == 0)
		{
			mDrawCalls.Add(new UIDrawCall());
		}
		mDrawCalls[0].finalRenderQueue = queue;
	}

	protected void OnEnable()
	{
		list.Add(this);
	}

	protected void OnDisable()
	{
		list.Remove(this);
	}
}
