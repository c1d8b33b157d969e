/// <summary>
/// Subclass of ShortAttendPopupManager whose empty constructor adds nothing of its own.
/// </summary>
public class ShortAttendPopupManager_CN : ShortAttendPopupManager
{
	public ShortAttendPopupManager_CN ()
	{
	}
}
