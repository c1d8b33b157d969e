/// <summary>
/// Subclass of ShortAttendDataManager whose empty constructor adds nothing of its own.
/// </summary>
public class ShortAttendDataManager_CN : ShortAttendDataManager
{
	public ShortAttendDataManager_CN ()
	{
	}
}
