// Stand-in for NGUI's UISprite: a widget showing one named sprite of an atlas, possibly partly filled.
// It keeps which sprite it shows; drawing is the renderer's (written from the game's calls).
using UnityEngine;

public class UISprite : UIWidget
{
	[SerializeField] protected UIAtlas mAtlas;
	[SerializeField] protected string mSpriteName = string.Empty;
	[SerializeField] protected float mFillAmount = 1f;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value ?? string.Empty; }
	}

	/// <summary>How much of the sprite is shown, 0 to 1.</summary>
	public float fillAmount
	{
		get { return mFillAmount; }
		set { mFillAmount = Mathf.Clamp01(value); }
	}

	/// <summary>Sizes the widget to its sprite's pixels; without sprite art the size stays as it is.</summary>
	public void MakePixelPerfect()
	{
	}

	/// <summary>Lets go of the atlas and sprite it shows.</summary>
	public void Clear()
	{
		mAtlas = null;
		mSpriteName = string.Empty;
	}
}
