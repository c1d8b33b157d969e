using System.Collections.Generic;

/// <summary>
/// One step of an event guide: its kind and, for dialogue steps, the lines it shows in order.
/// </summary>
public class GuideProcessData
{
	public GuideProcessType type;
	public List<string> stringValues;
}
