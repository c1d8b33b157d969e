/// <summary>
/// The mark tab of the guild mark editor.
/// </summary>
public class GuildMarkEditGUI : GuildMarkEditBase
{
	protected override EditGuildMarkType markType
	{
		get { return EditGuildMarkType.Mark; }
	}

	protected override string ItemValue(int index)
	{
		return PortraitIconAsGuildFlagSmall.MarkSpriteName(index);
	}

	public void UpdateMarkName(string spriteName, string colorData)
	{
		Select(spriteName);
	}
}
