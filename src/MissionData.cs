/*
 * Holds one row of a mission table as a Unity-serializable record of eleven columns. ReadData
 * fills it from a CsvHelper record by column position. GetValueAtIndex returns a column by number
 * as a boxed object, and CopyTo copies every property to another instance. The i-prefixed
 * constants, the ReadData column numbers and the switch cases share the numbering 0 to 10, so they
 * must change together.
 */
using System;

using UnityEngine;

[Serializable]
public class MissionData
{
	public const byte iMissionId = 0;
	public const byte iMissionType = 1;
	public const byte iMissionTarget = 2;
	public const byte iTargetNo = 3;
	public const byte iTurnlimit = 4;
	public const byte iMissionLevel = 5;
	public const byte iMissionDisc1 = 6;
	public const byte iMissionDisc2 = 7;
	public const byte iMissionDisc3 = 8;
	public const byte iSubmissionNo = 9;
	public const byte iReviveOff = 10;

	[SerializeField]
	private Int32 _missionId;		// 任务ID

	/// <summary>
	/// missionType and missionTarget are free strings, so lookups on them by text compare exactly,
	/// letter case included.
	/// </summary>
	[SerializeField]
	private String _missionType;		// 任务类型

	[SerializeField]
	private String _missionTarget;		// 任务目标

	/// <summary>
	/// targetNo, turnlimit, submissionNo and reviveOff are Byte, so their CSV values must fit 0 to
	/// 255 to be stored.
	/// </summary>
	[SerializeField]
	private Byte _targetNo;		// 任务目标编号

	[SerializeField]
	private Byte _turnlimit;

	[SerializeField]
	private Int32 _missionLevel;		// 任务等级

	[SerializeField]
	private Int32 _missionDisc1;		// 任务描述用数值

	[SerializeField]
	private Int32 _missionDisc2;		// 任务描述用数值

	[SerializeField]
	private Int32 _missionDisc3;		// 任务描述用数值

	[SerializeField]
	private Byte _submissionNo;

	[SerializeField]
	private Byte _reviveOff;		// 复活Off

	public MissionData()
	{
	}

	public Int32 missionId {
		get { return _missionId; }
		set { _missionId = value; }
	}

	public String missionType {
		get { return _missionType; }
		set { _missionType = value; }
	}

	public String missionTarget {
		get { return _missionTarget; }
		set { _missionTarget = value; }
	}

	public Byte targetNo {
		get { return _targetNo; }
		set { _targetNo = value; }
	}

	public Byte turnlimit {
		get { return _turnlimit; }
		set { _turnlimit = value; }
	}

	public Int32 missionLevel {
		get { return _missionLevel; }
		set { _missionLevel = value; }
	}

	public Int32 missionDisc1 {
		get { return _missionDisc1; }
		set { _missionDisc1 = value; }
	}

	public Int32 missionDisc2 {
		get { return _missionDisc2; }
		set { _missionDisc2 = value; }
	}

	public Int32 missionDisc3 {
		get { return _missionDisc3; }
		set { _missionDisc3 = value; }
	}

	public Byte submissionNo {
		get { return _submissionNo; }
		set { _submissionNo = value; }
	}

	public Byte reviveOff {
		get { return _reviveOff; }
		set { _reviveOff = value; }
	}

	/// <summary>
	/// Returns early, changing nothing, for a null reader or an empty record. missionId alone goes
	/// through DataFunc.ConvertHexU32; every other column uses typed GetField. If a GetField call
	/// throws on a bad value, properties assigned earlier keep their new values.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()){
			return;
		}
		missionId = DataFunc.ConvertHexU32(reader.GetField(0));
		missionType = reader.GetField<String>(1);
		missionTarget = reader.GetField<String>(2);
		targetNo = reader.GetField<Byte>(3);
		turnlimit = reader.GetField<Byte>(4);
		missionLevel = reader.GetField<Int32>(5);
		missionDisc1 = reader.GetField<Int32>(6);
		missionDisc2 = reader.GetField<Int32>(7);
		missionDisc3 = reader.GetField<Int32>(8);
		submissionNo = reader.GetField<Byte>(9);
		reviveOff = reader.GetField<Byte>(10);
	}

	/// <summary>
	/// For example, GetValueAtIndex(iTurnlimit) reaches case 4 and returns turnlimit as a boxed
	/// Byte; indexes outside 0 to 10 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0: return missionId;
		case 1: return missionType;
		case 2: return missionTarget;
		case 3: return targetNo;
		case 4: return turnlimit;
		case 5: return missionLevel;
		case 6: return missionDisc1;
		case 7: return missionDisc2;
		case 8: return missionDisc3;
		case 9: return submissionNo;
		case 10: return reviveOff;
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Copies all eleven properties onto other, which must be non-null.
	/// </summary>
	public void CopyTo(MissionData other)
	{
		other.missionId = missionId;
		other.missionType = missionType;
		other.missionTarget = missionTarget;
		other.targetNo = targetNo;
		other.turnlimit = turnlimit;
		other.missionLevel = missionLevel;
		other.missionDisc1 = missionDisc1;
		other.missionDisc2 = missionDisc2;
		other.missionDisc3 = missionDisc3;
		other.submissionNo = submissionNo;
		other.reviveOff = reviveOff;
	}
}
