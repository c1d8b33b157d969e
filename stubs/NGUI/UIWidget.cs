// Stand-in for NGUI's UIWidget: the base of every drawn element (label, sprite, texture), holding its
// colour, alpha, depth and size. Drawing is the renderer's and is not done here (written from the game's calls).
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	[SerializeField] protected Color mColor = Color.white;
	[SerializeField] protected int mWidth = 100;
	[SerializeField] protected int mHeight = 100;
	[SerializeField] protected int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	/// <summary>The alpha of the widget's colour.</summary>
	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public int width
	{
		get { return mWidth; }
		set { mWidth = Mathf.Max(2, value); }
	}

	public int height
	{
		get { return mHeight; }
		set { mHeight = Mathf.Max(2, value); }
	}

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	/// <summary>Stretches the widget over the target: a widget's rectangle, or the whole view of a
	/// camera, moved in by the given pixel offsets.</summary>
	public void SetAnchor(GameObject go, int left, int bottom, int right, int top)
	{
		if (go == null)
		{
			return;
		}
		UIWidget target = go.GetComponent<UIWidget>();
		if (target != null)
		{
			SetDimensions(target.width - left + right, target.height - bottom + top);
			transform.position = target.transform.position;
		}
		else if (go.GetComponent<Camera>() != null)
		{
			Vector2 size = NGUITools.screenSize;
			SetDimensions((int)size.x - left + right, (int)size.y - bottom + top);
		}
	}

	protected void Start()
	{
		OnStart();
	}

	/// <summary>Runs once at the widget's Start.</summary>
	protected virtual void OnStart()
	{
	}
}
