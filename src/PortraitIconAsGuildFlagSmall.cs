using UnityEngine;

/// <summary>
/// Small guild flag: a mark over a trim (border), each with its colour. The flag's data is four
/// strings in EditGuildMarkType order: mark sprite, mark colour, trim sprite, trim colour; the
/// sprites are named by their number (MarkSpriteName, TrimSpriteName), the colours are indexes into
/// the flag's palette. For the server the flag packs into two numbers: the panel (trim * 256 + trim
/// colour) and the logo (mark * 256 + mark colour).
/// </summary>
public class PortraitIconAsGuildFlagSmall : PortraitIconBase
{
	private const string MarkSpriteFormat = "Guild_Mark_{0:00}";
	private const string TrimSpriteFormat = "Guild_Trim_{0:00}";

	[SerializeField]
	private UISprite uiMarkSprite;
	[SerializeField]
	private UISprite uiTrimSprite;
	[SerializeField]
	private Color[] palette;

	private readonly string[] markData = { MarkSpriteName(0), "0", TrimSpriteName(0), "0" };

	public string spriteMarkName { get { return markData[(int)EditGuildMarkType.Mark]; } }
	public string markColorData { get { return markData[(int)EditGuildMarkType.MarkColor]; } }
	public string spriteTrimName { get { return markData[(int)EditGuildMarkType.Trim]; } }
	public string trimColorData { get { return markData[(int)EditGuildMarkType.TrimColor]; } }

	public static string MarkSpriteName(int number)
	{
		return string.Format(MarkSpriteFormat, number);
	}

	public static string TrimSpriteName(int number)
	{
		return string.Format(TrimSpriteFormat, number);
	}

	public void OpenWindow()
	{
		gameObject.SetActive(true);
		UpdateFlag();
	}

	public void UpdateGuildMark(string[] data)
	{
		if (data == null || data.Length < markData.Length)
			return;

		for (int i = 0; i < markData.Length; ++i)
			markData[i] = data[i];
		UpdateFlag();
	}

	public void UpdateGuildMark(EditGuildMarkType type, string data)
	{
		markData[(int)type] = data;
		UpdateFlag();
	}

	private void UpdateFlag()
	{
		uiMarkSprite.spriteName = spriteMarkName;
		uiMarkSprite.color = PaletteColor(markColorData);
		uiTrimSprite.spriteName = spriteTrimName;
		uiTrimSprite.color = PaletteColor(trimColorData);
	}

	private Color PaletteColor(string colorData)
	{
		int index;
		if (palette == null || !int.TryParse(colorData, out index) || index < 0 || index >= palette.Length)
			return Color.white;
		return palette[index];
	}

	/// <summary>
	/// A copy of the flag's four strings.
	/// </summary>
	public string[] GetMarkInfo()
	{
		return (string[])markData.Clone();
	}

	public bool IsCompare(string[] data)
	{
		if (data == null || data.Length < markData.Length)
			return false;

		for (int i = 0; i < markData.Length; ++i)
		{
			if (markData[i] != data[i])
				return false;
		}
		return true;
	}

	/// <summary>
	/// The panel and logo numbers of the flag; null when a part is not a known sprite or colour.
	/// </summary>
	public short[] GetMarkdServerData()
	{
		int mark = SpriteNumber(spriteMarkName, MarkSpriteFormat);
		int trim = SpriteNumber(spriteTrimName, TrimSpriteFormat);
		int markColor, trimColor;
		if (mark < 0 || trim < 0 || !int.TryParse(markColorData, out markColor) || !int.TryParse(trimColorData, out trimColor)
			|| markColor < 0 || markColor > 255 || trimColor < 0 || trimColor > 255)
			return null;

		return new short[] { (short)(trim * 256 + trimColor), (short)(mark * 256 + markColor) };
	}

	private static int SpriteNumber(string spriteName, string format)
	{
		for (int number = 0; number < 128; ++number)
		{
			if (string.Format(format, number) == spriteName)
				return number;
		}
		return -1;
	}
}
