/// <summary>
/// Result with a preset number and the preset info stored there.
/// </summary>
public class Result_SET_PRESET_INFO : ResultPacket
{
	public short	preset_no;
	public PresetInfo	preset = null;
}
