/*
 * Holds one row of a monster table as a Unity-serializable record of twenty-four columns covering
 * identity, base stats, growth rates, skill levels and a description. ReadData fills it from a
 * CsvHelper record by column position. GetValueAtIndex returns a column by number as a boxed
 * object, and CopyTo copies every property to another instance. The i-prefixed constants, the
 * ReadData column numbers and the switch cases share the numbering 0 to 23, so inserting a column
 * shifts every later number in all three places.
 */
using System;

using UnityEngine;

[Serializable]
public class MonsterData
{
	/// <summary>
	/// For example, iMovePoint is 16: ReadData takes movePoint from CSV column 16 and
	/// GetValueAtIndex(16) returns it.
	/// </summary>
	public const byte iMonsterId = 0;
	public const byte iCreatureid = 1;
	public const byte iCognitionRange = 2;
	public const byte iBoss = 3;
	public const byte iLevel = 4;
	public const byte iHpRate = 5;
	public const byte iApRate = 6;
	public const byte iHp = 7;
	public const byte iMp = 8;
	public const byte iAp = 9;
	public const byte iDr = 10;
	public const byte iCr = 11;
	public const byte iDodge = 12;
	public const byte iHr = 13;
	public const byte iCar = 14;
	public const byte iCadr = 15;
	public const byte iMovePoint = 16;
	public const byte iSkill0Lv = 17;
	public const byte iSkill1Lv = 18;
	public const byte iSkill2Lv = 19;
	public const byte iPassiveLv = 20;
	public const byte iTribalism = 21;
	public const byte iMoveSpeed = 22;
	public const byte iDesc = 23;

	[SerializeField]
	private Int32 _monsterId;		// モンスター発見ID

	[SerializeField]
	private Int32 _creatureid;		// 画像ID

	[SerializeField]
	private Byte _cognitionRange;		// 認知範囲

	/// <summary>
	/// boss is a Byte rather than a bool, so ReadData reads it as a number from 0 to 255 and
	/// GetValueAtIndex returns a boxed Byte.
	/// </summary>
	[SerializeField]
	private Byte _boss;		// 強敵

	[SerializeField]
	private Int32 _level;		// 基本レベル

	/// <summary>
	/// hpRate and apRate are Single while hp, mp and ap are Int32; this class only stores them and
	/// combines none of them.
	/// </summary>
	[SerializeField]
	private Single _hpRate;		// HP成長倍率

	[SerializeField]
	private Single _apRate;		// AP成長倍率

	[SerializeField]
	private Int32 _hp;		// 基本HP

	[SerializeField]
	private Int32 _mp;		// 基本MP

	[SerializeField]
	private Int32 _ap;		// 基本AP

	/// <summary>
	/// The six rates from dr to cadr are Single, read with GetField&lt;Single&gt;; nothing in this
	/// class bounds their values.
	/// </summary>
	[SerializeField]
	private Single _dr;		// 防御率

	[SerializeField]
	private Single _cr;		// クリティカル率

	[SerializeField]
	private Single _dodge;		// 回避率

	[SerializeField]
	private Single _hr;		// HP回復率

	[SerializeField]
	private Single _car;		// クリティカル倍率

	[SerializeField]
	private Single _cadr;		// クリティカル防御倍率

	/// <summary>
	/// movePoint, the four skill level fields and tribalism are Byte, capping each at 255.
	/// </summary>
	[SerializeField]
	private Byte _movePoint;		// 基本行動値

	[SerializeField]
	private Byte _skill0Lv;		// 通常技レベル

	[SerializeField]
	private Byte _skill1Lv;		// 強化技ノーマル

	[SerializeField]
	private Byte _skill2Lv;		// 強化技奥義

	[SerializeField]
	private Byte _passiveLv;		// 基本戦闘技能

	[SerializeField]
	private Byte _tribalism;		// 種族

	[SerializeField]
	private Single _moveSpeed;		// 移動速度

	[SerializeField]
	private String _desc;

	public MonsterData()
	{
	}

	public Int32 monsterId {
		get { return _monsterId; }
		set { _monsterId = value; }
	}

	public Int32 creatureid {
		get { return _creatureid; }
		set { _creatureid = value; }
	}

	public Byte cognitionRange {
		get { return _cognitionRange; }
		set { _cognitionRange = value; }
	}

	public Byte boss {
		get { return _boss; }
		set { _boss = value; }
	}

	public Int32 level {
		get { return _level; }
		set { _level = value; }
	}

	public Single hpRate {
		get { return _hpRate; }
		set { _hpRate = value; }
	}

	public Single apRate {
		get { return _apRate; }
		set { _apRate = value; }
	}

	public Int32 hp {
		get { return _hp; }
		set { _hp = value; }
	}

	public Int32 mp {
		get { return _mp; }
		set { _mp = value; }
	}

	public Int32 ap {
		get { return _ap; }
		set { _ap = value; }
	}

	public Single dr {
		get { return _dr; }
		set { _dr = value; }
	}

	public Single cr {
		get { return _cr; }
		set { _cr = value; }
	}

	public Single dodge {
		get { return _dodge; }
		set { _dodge = value; }
	}

	public Single hr {
		get { return _hr; }
		set { _hr = value; }
	}

	public Single car {
		get { return _car; }
		set { _car = value; }
	}

	public Single cadr {
		get { return _cadr; }
		set { _cadr = value; }
	}

	public Byte movePoint {
		get { return _movePoint; }
		set { _movePoint = value; }
	}

	public Byte skill0Lv {
		get { return _skill0Lv; }
		set { _skill0Lv = value; }
	}

	public Byte skill1Lv {
		get { return _skill1Lv; }
		set { _skill1Lv = value; }
	}

	public Byte skill2Lv {
		get { return _skill2Lv; }
		set { _skill2Lv = value; }
	}

	public Byte passiveLv {
		get { return _passiveLv; }
		set { _passiveLv = value; }
	}

	public Byte tribalism {
		get { return _tribalism; }
		set { _tribalism = value; }
	}

	public Single moveSpeed {
		get { return _moveSpeed; }
		set { _moveSpeed = value; }
	}

	public String desc {
		get { return _desc; }
		set { _desc = value; }
	}

	/// <summary>
	/// Returns early, leaving every property as it was, for a null reader or an empty record.
	/// Columns 0 and 1 go through DataFunc.ConvertHexU32 on the raw text, and all others through
	/// typed GetField. If a call throws on a bad value, properties assigned earlier in the list
	/// keep their new values.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty()){
			return;
		}
		monsterId = DataFunc.ConvertHexU32(reader.GetField(0));
		creatureid = DataFunc.ConvertHexU32(reader.GetField(1));
		cognitionRange = reader.GetField<Byte>(2);
		boss = reader.GetField<Byte>(3);
		level = reader.GetField<Int32>(4);
		hpRate = reader.GetField<Single>(5);
		apRate = reader.GetField<Single>(6);
		hp = reader.GetField<Int32>(7);
		mp = reader.GetField<Int32>(8);
		ap = reader.GetField<Int32>(9);
		dr = reader.GetField<Single>(10);
		cr = reader.GetField<Single>(11);
		dodge = reader.GetField<Single>(12);
		hr = reader.GetField<Single>(13);
		car = reader.GetField<Single>(14);
		cadr = reader.GetField<Single>(15);
		movePoint = reader.GetField<Byte>(16);
		skill0Lv = reader.GetField<Byte>(17);
		skill1Lv = reader.GetField<Byte>(18);
		skill2Lv = reader.GetField<Byte>(19);
		passiveLv = reader.GetField<Byte>(20);
		tribalism = reader.GetField<Byte>(21);
		moveSpeed = reader.GetField<Single>(22);
		desc = reader.GetField<String>(23);
	}

	/// <summary>
	/// Returns the property for index boxed as object, with Single columns as boxed Single and Byte
	/// columns as boxed Byte; indexes outside 0 to 23 return null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
		case 0: return monsterId;
		case 1: return creatureid;
		case 2: return cognitionRange;
		case 3: return boss;
		case 4: return level;
		case 5: return hpRate;
		case 6: return apRate;
		case 7: return hp;
		case 8: return mp;
		case 9: return ap;
		case 10: return dr;
		case 11: return cr;
		case 12: return dodge;
		case 13: return hr;
		case 14: return car;
		case 15: return cadr;
		case 16: return movePoint;
		case 17: return skill0Lv;
		case 18: return skill1Lv;
		case 19: return skill2Lv;
		case 20: return passiveLv;
		case 21: return tribalism;
		case 22: return moveSpeed;
		case 23: return desc;
		default:
			break;
		}
		return null;
	}

	/// <summary>
	/// Assigns all twenty-four properties onto other, which must be non-null; desc ends up
	/// referring to the same string object.
	/// </summary>
	public void CopyTo(MonsterData other)
	{
		other.monsterId = monsterId;
		other.creatureid = creatureid;
		other.cognitionRange = cognitionRange;
		other.boss = boss;
		other.level = level;
		other.hpRate = hpRate;
		other.apRate = apRate;
		other.hp = hp;
		other.mp = mp;
		other.ap = ap;
		other.dr = dr;
		other.cr = cr;
		other.dodge = dodge;
		other.hr = hr;
		other.car = car;
		other.cadr = cadr;
		other.movePoint = movePoint;
		other.skill0Lv = skill0Lv;
		other.skill1Lv = skill1Lv;
		other.skill2Lv = skill2Lv;
		other.passiveLv = passiveLv;
		other.tribalism = tribalism;
		other.moveSpeed = moveSpeed;
		other.desc = desc;
	}
}
