/*
 * One row of the PackageGroupControl table with a group id and two text columns. ReadData fills
 * it, GetValueAtIndex reads it by column number, and CopyTo copies it; the i constants give the
 * matching column numbers.
 */
using UnityEngine;

[System.Serializable]
public class PackageGroupControl
{
	public const byte iGroupId = 0;
	public const byte iPackageGroupIcon = 1;
	public const byte iGroupTitle = 2;
	
	[SerializeField]
	private int _groupId;
	[SerializeField]
	private string _packageGroupIcon;
	[SerializeField]
	private string _groupTitle;
	
	#region Properties
	public int groupId
	{
		set{ _groupId = value; }
		get{ return _groupId; }
	}

	public string packageGroupIcon
	{
		set{ _packageGroupIcon = value; }
		get{ return _packageGroupIcon; }
	}

	public string groupTitle
	{
		set{ _groupTitle = value; }
		get{ return _groupTitle; }
	}

	#endregion
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves the row unchanged.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		groupId = reader.GetField<int>(0);
		packageGroupIcon = reader.GetField<string>(1);
		groupTitle = reader.GetField<string>(2);
	}
	
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case 0:
				return groupId;

			case 1:
				return packageGroupIcon;

			case 2:
				return groupTitle;

		}
		
		// Any index other than 0, 1 or 2 returns null.
		return null;
	}

	public void CopyTo(PackageGroupControl other)
	{
		other.groupId = groupId;
		other.packageGroupIcon = packageGroupIcon;
		other.groupTitle = groupTitle;
	}

}
