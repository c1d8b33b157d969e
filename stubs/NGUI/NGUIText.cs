// Stand-in for NGUI's NGUIText: the text helpers the game calls (escaping, colour tags) and the plain
// text metrics its labels use, [..] encoding tags left out (written from the game's calls).
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	/// <summary>Escapes the opening brackets of the text, so none of it is read as an encoding tag.</summary>
	public static string EscapeSymbols(string text)
	{
		return text == null ? null : text.Replace("[", "[[]");
	}

	/// <summary>The colour as the six hex digits of a colour tag (RRGGBB).</summary>
	public static string EncodeColor(Color c)
	{
		int r = Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f);
		int g = Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f);
		int b = Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f);
		return ((r << 16) | (g << 8) | b).ToString("X6");
	}

	/// <summary>The length of the encoding tag at the index ([ff0000], [-], [b], [url=..], [/url]...),
	/// or 0 when none starts there. An escaped bracket "[[]" counts as plain text.</summary>
	internal static int TagLength(string text, int index)
	{
		if (text[index] != '[' || string.CompareOrdinal(text, index, "[[]", 0, 3) == 0)
		{
			return 0;
		}
		int close = text.IndexOf(']', index + 1);
		if (close < 0)
		{
			return 0;
		}
		string tag = text.Substring(index + 1, close - index - 1);
		if (tag == "-" || tag == "b" || tag == "/b" || tag == "i" || tag == "/i" || tag == "u" || tag == "/u"
			|| tag == "s" || tag == "/s" || tag == "sub" || tag == "/sub" || tag == "sup" || tag == "/sup"
			|| tag == "c" || tag == "/c" || tag == "/url" || tag.StartsWith("url="))
		{
			return tag.Length + 2;
		}
		if ((tag.Length == 6 || tag.Length == 8) && IsHex(tag))
		{
			return tag.Length + 2;
		}
		return 0;
	}

	private static bool IsHex(string s)
	{
		for (int i = 0; i < s.Length; ++i)
		{
			if (!System.Uri.IsHexDigit(s[i]))
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>The text as printed: tags removed, escaped brackets back to one bracket.</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text))
		{
			return string.Empty;
		}
		StringBuilder sb = new StringBuilder(text.Length);
		for (int i = 0; i < text.Length; )
		{
			int tag = TagLength(text, i);
			if (tag > 0)
			{
				i += tag;
			}
			else if (string.CompareOrdinal(text, i, "[[]", 0, 3) == 0)
			{
				sb.Append('[');
				i += 3;
			}
			else
			{
				sb.Append(text[i]);
				++i;
			}
		}
		return sb.ToString();
	}

	/// <summary>The advance of one glyph: full width for wide (CJK, Hangul) characters, half otherwise.</summary>
	internal static float GlyphWidth(char ch, int fontSize)
	{
		return ch >= '\u2E80' ? fontSize : fontSize * 0.5f;
	}

	/// <summary>Breaks the printed text into lines, wrapping at maxWidth (0 = no wrapping).</summary>
	internal static List<string> WrapLines(string printed, int fontSize, float maxWidth)
	{
		List<string> lines = new List<string>();
		foreach (string paragraph in printed.Split('\n'))
		{
			int start = 0;
			float x = 0f;
			for (int i = 0; i < paragraph.Length; ++i)
			{
				float w = GlyphWidth(paragraph[i], fontSize);
				if (maxWidth > 0f && x + w > maxWidth && i > start)
				{
					lines.Add(paragraph.Substring(start, i - start));
					start = i;
					x = 0f;
				}
				x += w;
			}
			lines.Add(paragraph.Substring(start));
		}
		return lines;
	}

	internal static float LineWidth(string line, int fontSize)
	{
		float x = 0f;
		for (int i = 0; i < line.Length; ++i)
		{
			x += GlyphWidth(line[i], fontSize);
		}
		return x;
	}
}
