// Stand-in for NGUI's UITexture: a widget showing a whole texture; it keeps the texture it shows
// (written from the game's calls).
using UnityEngine;

public class UITexture : UIWidget
{
	[SerializeField] protected Texture mTexture;

	public Texture mainTexture
	{
		get { return mTexture; }
		set { mTexture = value; }
	}
}
