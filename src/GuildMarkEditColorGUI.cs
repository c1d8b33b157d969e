/// <summary>
/// The mark colour tab of the guild mark editor.
/// </summary>
public class GuildMarkEditColorGUI : GuildMarkEditBase
{
	protected override EditGuildMarkType markType
	{
		get { return EditGuildMarkType.MarkColor; }
	}

	protected override string ItemValue(int index)
	{
		return index.ToString();
	}

	public void UpdateMarkName(string spriteName, string colorData)
	{
		Select(colorData);
	}
}
