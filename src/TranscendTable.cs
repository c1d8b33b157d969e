/*
 * Stores the transcend limit for each pair of equip type and secret grade, with all three values
 * read from CSV as bytes. GetValueAtIndex and the iX constants expose them by column number 0–2.
 */
using UnityEngine;

[System.Serializable]
public class TranscendTable
{
	[SerializeField]
	private byte					_equipType;
	[SerializeField]
	private byte					_secretGrade;
	[SerializeField]
	private byte					_transcendMax;
	public byte equipType
	{
		get { return _equipType; }
		set { _equipType = value; }
	}
	
	public byte secretGrade
	{
		get { return _secretGrade; }
		set { _secretGrade = value; }
	}
	
	public byte transcendMax
	{
		get { return _transcendMax; }
		set { _transcendMax = value; }
	}
	
	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record returns without touching the fields.
		if(reader == null || reader.IsRecordEmpty())
			return;
		// Each column must parse as a byte (0–255), so a larger number makes CsvHelper's typed
		// read fail.
		equipType					= reader.GetField<byte>(0);
		secretGrade					= reader.GetField<byte>(1);
		transcendMax					= reader.GetField<byte>(2);
	}

	public const byte iEquipType	= 0;
	public const byte iSecretGrade	= 1;
	public const byte iTranscendMax	= 2;
	
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return equipType;
		case 1:	return secretGrade;
		case 2:	return transcendMax;
		}
		// An index other than 0, 1 or 2 returns null.
		return null;
	}
	
	public void CopyTo(TranscendTable other)
	{
		other.equipType = equipType ;
		other.secretGrade = secretGrade ;
		other.transcendMax = transcendMax ;
	}

}

public partial class TranscendTableManager : ScriptableObject {

	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TranscendTable GetData(int id)
	{
		return null;

	}
}
