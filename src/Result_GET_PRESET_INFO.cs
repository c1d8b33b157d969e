/*
 * Result with a string-to-string preset name map and a preset info list.
 */
using System.Collections.Generic;

public class	Result_GET_PRESET_INFO : ResultPacket
{
	public Dictionary<string, string>	preset_names = null;
	public List<PresetInfo>				preset_info = null;
}
