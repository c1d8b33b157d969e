/// <summary>
/// Resets of the arena's matching list the player may use, and the server's countdown to the next
/// one, counted from the game second it was received.
/// </summary>
public class PVPResetMatchingInfo
{
	public class Data
	{
		public int curValue;
		public int maxValue;
		public double remainTimeForUpdate;
		/// <summary>GameRule.totalSecond when the countdown came; -1 when there is none.</summary>
		public double syncTimeWithServer = -1;
	}

	Data _internalData = new Data();

	public void SetData(Data data)
	{
		_internalData = data;
	}
}
