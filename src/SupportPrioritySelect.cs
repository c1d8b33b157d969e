/// <summary>
/// Byte enum with Boss at 0, what a zeroed field holds, and Near at 1.
/// </summary>
public enum SupportPrioritySelect : byte
{
	Boss,
	Near
}
