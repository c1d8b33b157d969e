/*
 * Holds one CSV row with two text columns, a reward id, and three set group ids that each have a
 * float modifier. Constants number the columns 0 to 8 for ReadData, GetValueAtIndex and CopyTo.
 */
using UnityEngine;

[System.Serializable]
public class SetModTable
{
	[SerializeField]
	string _startDate;
	public string startDate {
		get { return _startDate; }
		set { _startDate = value; }
	}
	public const byte iStartDate = 0;
	[SerializeField]
	string _endDate;
	public string endDate {
		get { return _endDate; }
		set { _endDate = value; }
	}
	public const byte iEndDate = 1;
	[SerializeField]
	int _rewardid;
	public int rewardid {
		get { return _rewardid; }
		set { _rewardid = value; }
	}
	public const byte iRewardid = 2;
	[SerializeField]
	int _setgroupid01;
	public int setgroupid01 {
		get { return _setgroupid01; }
		set { _setgroupid01 = value; }
	}
	public const byte iSetgroupid01 = 3;
	[SerializeField]
	float _setgroupMod01;
	public float setgroupMod01 {
		get { return _setgroupMod01; }
		set { _setgroupMod01 = value; }
	}
	public const byte iSetgroupMod01 = 4;
	[SerializeField]
	int _setgroupid02;
	public int setgroupid02 {
		get { return _setgroupid02; }
		set { _setgroupid02 = value; }
	}
	public const byte iSetgroupid02 = 5;
	[SerializeField]
	float _setgroupMod02;
	public float setgroupMod02 {
		get { return _setgroupMod02; }
		set { _setgroupMod02 = value; }
	}
	public const byte iSetgroupMod02 = 6;
	[SerializeField]
	int _setgroupid03;
	public int setgroupid03 {
		get { return _setgroupid03; }
		set { _setgroupid03 = value; }
	}
	public const byte iSetgroupid03 = 7;
	[SerializeField]
	float _setgroupMod03;
	public float setgroupMod03 {
		get { return _setgroupMod03; }
		set { _setgroupMod03 = value; }
	}
	public const byte iSetgroupMod03 = 8;
	
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns early and leaves the fields unchanged.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		// Every column uses the typed GetField by position; none goes through
		// DataFunc.ConvertHexU32.
		startDate = reader.GetField<string>(iStartDate);
		endDate = reader.GetField<string>(iEndDate);
		rewardid = reader.GetField<int>(iRewardid);
		// The group id and modifier pairs sit in alternating columns: 3/4, 5/6 and 7/8.
		setgroupid01 = reader.GetField<int>(iSetgroupid01);
		setgroupMod01 = reader.GetField<float>(iSetgroupMod01);
		setgroupid02 = reader.GetField<int>(iSetgroupid02);
		setgroupMod02 = reader.GetField<float>(iSetgroupMod02);
		setgroupid03 = reader.GetField<int>(iSetgroupid03);
		setgroupMod03 = reader.GetField<float>(iSetgroupMod03);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch (index) {
		case iStartDate:
				return startDate;
		case iEndDate:
				return endDate;
		case iRewardid:
				return rewardid;
		case iSetgroupid01:
				return setgroupid01;
		case iSetgroupMod01:
				return setgroupMod01;
		case iSetgroupid02:
				return setgroupid02;
		case iSetgroupMod02:
				return setgroupMod02;
		case iSetgroupid03:
				return setgroupid03;
		case iSetgroupMod03:
				return setgroupMod03;
		}
		// Indices outside 0 to 8 give null.
		return null;
	}
	
	/// <summary>
	/// Overwrites all nine fields of other with this row's values.
	/// </summary>
	public void CopyTo(SetModTable other)
	{
		other.startDate = startDate;
		other.endDate = endDate;
		other.rewardid = rewardid;
		other.setgroupid01 = setgroupid01;
		other.setgroupMod01 = setgroupMod01;
		other.setgroupid02 = setgroupid02;
		other.setgroupMod02 = setgroupMod02;
		other.setgroupid03 = setgroupid03;
		other.setgroupMod03 = setgroupMod03;
    }
}
