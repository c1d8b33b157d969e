/// <summary>
/// The trim (border) tab of the guild mark editor.
/// </summary>
public class GuildMarkBorderGUI : GuildMarkEditBase
{
	protected override EditGuildMarkType markType
	{
		get { return EditGuildMarkType.Trim; }
	}

	protected override string ItemValue(int index)
	{
		return PortraitIconAsGuildFlagSmall.TrimSpriteName(index);
	}

	public void UpdateTrimName(string spriteName, string colorData)
	{
		Select(spriteName);
	}
}
