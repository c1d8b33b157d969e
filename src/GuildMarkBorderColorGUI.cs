/// <summary>
/// The trim colour tab of the guild mark editor.
/// </summary>
public class GuildMarkBorderColorGUI : GuildMarkEditBase
{
	protected override EditGuildMarkType markType
	{
		get { return EditGuildMarkType.TrimColor; }
	}

	protected override string ItemValue(int index)
	{
		return index.ToString();
	}

	public void UpdateTrimName(string spriteName, string colorData)
	{
		Select(colorData);
	}
}
