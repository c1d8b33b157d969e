using System;
using UnityEngine;

/// <summary>
/// One lord active skill row: its id, texts and icon, the effect it applies, the target kind shown
/// in its info and the camp whose units it darkens (shaderOff 1 to 3).
/// </summary>
[Serializable]
public class ActiveData
{
	[SerializeField]
	private int _lordskillId;

	[SerializeField]
	private string _name;

	[SerializeField]
	private string _desc;

	[SerializeField]
	private string _iconString;

	[SerializeField]
	private SkillEffectType _effectType;

	[SerializeField]
	private byte _skillTarget;

	[SerializeField]
	private byte _shaderOff;

	public int lordskillId
	{
		get { return _lordskillId; }
		set { _lordskillId = value; }
	}

	public string name
	{
		get { return _name; }
		set { _name = value; }
	}

	public string desc
	{
		get { return _desc; }
		set { _desc = value; }
	}

	public string iconString
	{
		get { return _iconString; }
		set { _iconString = value; }
	}

	public SkillEffectType effectType
	{
		get { return _effectType; }
		set { _effectType = value; }
	}

	public byte skillTarget
	{
		get { return _skillTarget; }
		set { _skillTarget = value; }
	}

	public byte shaderOff
	{
		get { return _shaderOff; }
		set { _shaderOff = value; }
	}

	/// <summary>
	/// Reads one CSV record; a null reader or an empty record leaves the row as it was. Id columns
	/// are hex text read through DataFunc.ConvertHexU32.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if (reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		lordskillId = DataFunc.ConvertHexU32(reader.GetField(0));
		name = reader.GetField(1);
		desc = reader.GetField(2);
		iconString = reader.GetField(3);
		effectType = (SkillEffectType)reader.GetField<byte>(4);
		skillTarget = reader.GetField<byte>(5);
		shaderOff = reader.GetField<byte>(6);
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return lordskillId;
		case 1:
			return name;
		case 2:
			return desc;
		case 3:
			return iconString;
		case 4:
			return effectType;
		case 5:
			return skillTarget;
		case 6:
			return shaderOff;
		default:
			return null;
		}
	}
}
