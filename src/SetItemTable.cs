/*
 * Holds one row of the set item table, read from a CSV record and serializable by Unity. Each
 * field is paired with a byte constant giving its column number. The same numbers drive ReadData,
 * GetValueAtIndex and CopyTo, so callers can read any field by its column number.
 */
using UnityEngine;

[System.Serializable]
public class SetItemTable
{
	[SerializeField]
	int _setgroupid;
	public int setgroupid {
		get { return _setgroupid; }
		set { _setgroupid = value; }
	}
	/// <summary>
	/// Column numbers run 0 to 14 in declaration order. Adding a field means adding a constant here
	/// and a case in ReadData, GetValueAtIndex and CopyTo.
	/// </summary>
	public const byte iSetgroupid = 0;
	[SerializeField]
	byte _equipType;
	public byte equipType {
		get { return _equipType; }
		set { _equipType = value; }
	}
	public const byte iEquipType = 1;
	[SerializeField]
	byte _setitemNum;
	public byte setitemNum {
		get { return _setitemNum; }
		set { _setitemNum = value; }
	}
	public const byte iSetitemNum = 2;
	[SerializeField]
	string _setName;
	public string setName {
		get { return _setName; }
		set { _setName = value; }
	}
	public const byte iSetName = 3;
	[SerializeField]
	byte _itemGrade;
	public byte itemGrade {
		get { return _itemGrade; }
		set { _itemGrade = value; }
	}
	public const byte iItemGrade = 4;
	[SerializeField]
	int _setSkillid01;
	public int setSkillid01 {
		get { return _setSkillid01; }
		set { _setSkillid01 = value; }
	}
	public const byte iSetSkillid01 = 5;
	[SerializeField]
	int _setSkillid02;
	public int setSkillid02 {
		get { return _setSkillid02; }
		set { _setSkillid02 = value; }
	}
	public const byte iSetSkillid02 = 6;
	[SerializeField]
	int _setSkillid03;
	public int setSkillid03 {
		get { return _setSkillid03; }
		set { _setSkillid03 = value; }
	}
	public const byte iSetSkillid03 = 7;
	[SerializeField]
	int _setSkillid04;
	public int setSkillid04 {
		get { return _setSkillid04; }
		set { _setSkillid04 = value; }
	}
	public const byte iSetSkillid04 = 8;
	[SerializeField]
	string _setPreconditionText;
	public string setPreconditionText {
		get { return _setPreconditionText; }
		set { _setPreconditionText = value; }
	}
	public const byte iSetPreconditionText = 9;
	[SerializeField]
	int _setPreconditionid;
	public int setPreconditionid {
		get { return _setPreconditionid; }
		set { _setPreconditionid = value; }
	}
	public const byte iSetPreconditionid = 10;
	[SerializeField]
	int _preconValue2;
	public int preconValue2 {
		get { return _preconValue2; }
		set { _preconValue2 = value; }
	}
	public const byte iPreconValue2 = 11;
	[SerializeField]
	int _errerstringid;
	public int errerstringid {
		get { return _errerstringid; }
		set { _errerstringid = value; }
	}
	public const byte iErrerstringid = 12;
	[SerializeField]
	bool _setCptype;
	public bool setCptype {
		get { return _setCptype; }
		set { _setCptype = value; }
	}
	public const byte iSetCptype = 13;
	[SerializeField]
	float _setCombatpower;
	public float setCombatpower {
		get { return _setCombatpower; }
		set { _setCombatpower = value; }
	}
	public const byte iSetCombatpower = 14;

	public void ReadData(CsvHelper.CsvReader reader)
	{
		// A null reader or an empty record leaves every field at its current value, so a fresh row
		// keeps zeros, false and null strings.
		if(reader == null || reader.IsRecordEmpty()) return;
		
		// Columns are read by position, not by header name, so the CSV column order must match the
		// constants.
		setgroupid = reader.GetField<int>(iSetgroupid);
		equipType = reader.GetField<byte>(iEquipType);
		setitemNum = reader.GetField<byte>(iSetitemNum);
		setName = reader.GetField<string>(iSetName);
		itemGrade = reader.GetField<byte>(iItemGrade);
		// The four skill id columns, preconValue2 and errerstringid are passed as raw text to
		// DataFunc.ConvertHexU32 instead of going through the typed GetField.
		setSkillid01 = DataFunc.ConvertHexU32(reader.GetField(iSetSkillid01));
		setSkillid02 = DataFunc.ConvertHexU32(reader.GetField(iSetSkillid02));
		setSkillid03 = DataFunc.ConvertHexU32(reader.GetField(iSetSkillid03));
		setSkillid04 = DataFunc.ConvertHexU32(reader.GetField(iSetSkillid04));
		setPreconditionText = reader.GetField<string>(iSetPreconditionText);
		setPreconditionid = reader.GetField<int>(iSetPreconditionid);
		preconValue2 = DataFunc.ConvertHexU32(reader.GetField(iPreconValue2));
		errerstringid = DataFunc.ConvertHexU32(reader.GetField(iErrerstringid));
		setCptype = reader.GetField<bool>(iSetCptype);
		setCombatpower = reader.GetField<float>(iSetCombatpower);
	}
	
	public object GetValueAtIndex(int index)
	{
		// Returns the field boxed in its own type, so a byte column gives a boxed byte and an int
		// column a boxed int. Callers comparing values should not assume a single numeric type.
		switch (index) {
		case iSetgroupid:
				return setgroupid;
		case iEquipType:
				return equipType;
		case iSetitemNum:
				return setitemNum;
		case iSetName:
				return setName;
		case iItemGrade:
				return itemGrade;
		case iSetSkillid01:
				return setSkillid01;
		case iSetSkillid02:
				return setSkillid02;
		case iSetSkillid03:
				return setSkillid03;
		case iSetSkillid04:
				return setSkillid04;
		case iSetPreconditionText:
				return setPreconditionText;
		case iSetPreconditionid:
				return setPreconditionid;
		case iPreconValue2:
				return preconValue2;
		case iErrerstringid:
				return errerstringid;
		case iSetCptype:
				return setCptype;
		case iSetCombatpower:
				return setCombatpower;
		}
		// Any number outside 0 to 14, such as 15 or -1, gives null.
		return null;
	}
	
	/// <summary>
	/// Copies all fifteen fields onto an existing row. Strings are assigned by reference, and
	/// strings cannot be changed in place.
	/// </summary>
	public void CopyTo(SetItemTable other)
	{
		other.setgroupid = setgroupid;
		other.equipType = equipType;
		other.setitemNum = setitemNum;
		other.setName = setName;
		other.itemGrade = itemGrade;
		other.setSkillid01 = setSkillid01;
		other.setSkillid02 = setSkillid02;
		other.setSkillid03 = setSkillid03;
		other.setSkillid04 = setSkillid04;
		other.setPreconditionText = setPreconditionText;
		other.setPreconditionid = setPreconditionid;
		other.preconValue2 = preconValue2;
		other.errerstringid = errerstringid;
		other.setCptype = setCptype;
		other.setCombatpower = setCombatpower;
    }
}
