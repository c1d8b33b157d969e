/// <summary>
/// The arena season reward the player took: final rank, the upper rate it fell in, battles
/// attended and the grade.
/// </summary>
public class PVPRewardInfo
{
	public class Data
	{
		public int rank;
		public float rankRate;
		public int totalBattleCount;
		public int grade;
	}

	Data _internalData = new Data();

	public void SetData(Data data)
	{
		_internalData = data;
	}
}
