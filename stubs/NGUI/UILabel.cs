// Stand-in for NGUI's UILabel: a widget showing text. It keeps the text and its settings and works out
// the printed size from plain glyph metrics (no font rendering) (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	[SerializeField] protected string mText = string.Empty;
	[SerializeField] protected int mFontSize = 16;
	[SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] protected NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;

	/// <summary>Set on a label that shows what the user types.</summary>
	public bool isInputLabel;

	private Vector2 mPrintedSize;
	private bool mChanged = true;
	private int mLaidWidth;

	public string text
	{
		get { return mText; }
		set
		{
			string v = value ?? string.Empty;
			if (mText != v)
			{
				mText = v;
				MarkChanged();
			}
		}
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			mFontSize = Mathf.Max(0, value);
			MarkChanged();
		}
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set
		{
			mOverflow = value;
			MarkChanged();
		}
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { mAlignment = value; }
	}

	/// <summary>The size of the text as printed, in pixels.</summary>
	public Vector2 printedSize
	{
		get
		{
			ProcessText();
			return mPrintedSize;
		}
	}

	/// <summary>The first link ([url=..]) of the text: without glyph positions a touch on the label
	/// is taken to land on its link. Null when the text has none.</summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		if (string.IsNullOrEmpty(mText))
		{
			return null;
		}
		int start = mText.IndexOf("[url=");
		if (start < 0)
		{
			return null;
		}
		start += 5;
		int end = mText.IndexOf(']', start);
		return end < 0 ? null : mText.Substring(start, end - start);
	}

	private void MarkChanged()
	{
		mChanged = true;
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
		{
			ProcessText();
		}
	}

	/// <summary>Lays the text out in lines; a label that resizes itself takes the printed size.</summary>
	private void ProcessText()
	{
		if (!mChanged && (mLaidWidth == width || mOverflow == Overflow.ResizeFreely))
		{
			return;
		}
		mChanged = false;
		float wrap = mOverflow == Overflow.ResizeFreely ? 0f : width;
		List<string> lines = NGUIText.WrapLines(NGUIText.StripSymbols(mText), mFontSize, wrap);
		float w = 0f;
		for (int i = 0; i < lines.Count; ++i)
		{
			w = Mathf.Max(w, NGUIText.LineWidth(lines[i], mFontSize));
		}
		mPrintedSize = new Vector2(w, lines.Count * mFontSize);
		if (mOverflow == Overflow.ResizeFreely)
		{
			width = Mathf.CeilToInt(mPrintedSize.x);
		}
		if (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight)
		{
			height = Mathf.CeilToInt(mPrintedSize.y);
		}
		mLaidWidth = width;
	}
}
