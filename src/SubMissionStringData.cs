/*
 * Holds one row of sub-mission text: an id and two text columns, read by column number from a CSV
 * record. Unlike the string tables, the id is converted with GetField<int>, so it must parse as an
 * int in CsvHelper.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class SubMissionStringData
{

	public const byte iSubmissionId = 0;
	public const byte iStringTxt = 1;
	public const byte iDescUi = 2;
	[SerializeField]
	private int _submissionId;

	[SerializeField]
	private string _stringTxt;

	[SerializeField]
	private string _descUi;

	public int submissionId {
		get { return _submissionId; }
		set { _submissionId = value; }
	}

	public string stringTxt {
		get { return _stringTxt; }
		set { _stringTxt = value; }
	}

	public string descUi {
		get { return _descUi; }
		set { _descUi = value; }
	}

	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()) {
			return;
		}

		submissionId = reader.GetField<int>(0);
		stringTxt = reader.GetField<string>(1);
		descUi = reader.GetField<string>(2);
	}

	public object GetValueAtIndex(int index)
	{
		switch(index) {
		case iSubmissionId: return submissionId;
		case iStringTxt: return stringTxt;
		case iDescUi: return descUi;
		default: return null;
		}
	}

	/// <summary>
	/// Copies all three fields into an existing instance; other must not be null.
	/// </summary>
	public void CopyTo(SubMissionStringData other)
	{
		other.submissionId = submissionId;
		other.stringTxt = stringTxt;
		other.descUi = descUi;
	}
}
