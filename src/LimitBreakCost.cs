using UnityEngine;
using CsvHelper;

/// <summary>
/// One limit-break step, from levelBefore to levelAfter.
/// </summary>
[System.Serializable]
public class LimitBreakCost
{
	public const byte iLevelBefore = 0;
	public const byte iLevelAfter = 1;

	[SerializeField]
	private int _levelBefore;
	[SerializeField]
	private int _levelAfter;

	public int levelBefore { get { return _levelBefore; } set { _levelBefore = value; } }
	public int levelAfter { get { return _levelAfter; } set { _levelAfter = value; } }

	public void ReadData(CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		levelBefore = reader.GetField<int>(iLevelBefore);
		levelAfter = reader.GetField<int>(iLevelAfter);
	}

	/// <summary>
	/// The field at a column number, boxed; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case iLevelBefore: return levelBefore;
		case iLevelAfter: return levelAfter;
		default: return null;
		}
	}
}
