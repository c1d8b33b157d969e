/*
 * Holds one CSV row of combat power stats and exposes it three ways: ReadData fills the fields
 * from a CsvHelper record by column position, GetValueAtIndex returns a field boxed by that same
 * position, and CopyTo overwrites another instance. The i-prefixed constants name those positions,
 * so column number, switch case and constant agree, running from 0 for hp to 13 for
 * skillCombatpower. The fields are private but marked SerializeField so Unity and the manager's
 * JSON cache can store them, while callers use the plain properties.
 */
using UnityEngine;
using System;

[Serializable]
public class CombatPowerTable {
	/// <summary>
	/// Each constant is both the CSV column and the GetValueAtIndex case for one field; passing
	/// iCr, which is 6, returns cr boxed as a float.
	/// </summary>
	public const byte iHp = 0;                                  // 체력
	public const byte iMp = 1;                                  // 특성
	public const byte iMpRegen = 2;                             // 특성 재생력
	public const byte iAttackPoint = 3;                               // 공격력
	public const byte iMovePoint = 4;                           // 이동속도
	public const byte iDr = 5;                                  // 대미지 감소
	public const byte iCr = 6;                                  // 치명타 확률
	public const byte iDgrf = 7;                                // 회피율
	public const byte iHr = 8;                                  // 체력 회복
	public const byte iCar = 9;                                 // 공속
	public const byte iCadr = 10;                               // 치명타 대미지
	public const byte iMastery = 11;                           // 숙련도
	public const byte iStatCombatpower = 12;                                    // 전투력 계산 옵션
	public const byte iSkillCombatpower = 13;                                    // 전투력 계산 옵션

    [SerializeField] private int _hp;
    [SerializeField] private int _mp;
    [SerializeField] private int _mpRegen;
    [SerializeField] private int _attackPoint;
    [SerializeField] private float _movePoint;
    [SerializeField] private float _dr;
    [SerializeField] private float _cr;
    [SerializeField] private float _dgrf;
    [SerializeField] private float _hr;
    [SerializeField] private float _car;
    [SerializeField] private float _cadr;
    [SerializeField] private float _mastery;
    [SerializeField] private byte _statCombatpower;
    [SerializeField] private byte _skillCombatpower;
    // properties
	public int hp { get { return _hp; } set { _hp = value; } }
	public int mp { get { return _mp; } set { _mp = value; } }
	public int mpRegen { get { return _mpRegen; } set { _mpRegen = value; } }
	public int attackPoint { get { return _attackPoint; } set { _attackPoint = value; } }
	public float movePoint { get { return _movePoint; } set { _movePoint = value; } }
	public float dr { get { return _dr; } set { _dr = value; } }
	public float cr { get { return _cr; } set { _cr = value; } }
	public float dgrf { get { return _dgrf; } set { _dgrf = value; } }
	public float hr { get { return _hr; } set { _hr = value; } }
	public float car { get { return _car; } set { _car = value; } }
	public float cadr { get { return _cadr; } set { _cadr = value; } }
	public float mastery { get { return _mastery; } set { _mastery = value; } }
	public byte statCombatpower { get { return _statCombatpower; } set { _statCombatpower = value; } }
	public byte skillCombatpower { get { return _skillCombatpower; } set { _skillCombatpower = value; } }

	/// <summary>
	/// Reads columns 0 to 13 in field order from the reader's current record. A null reader or an
	/// empty record returns before any assignment, so the fields keep their old values, which for a
	/// new instance are all zero.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) return;
		// If CsvHelper cannot convert a cell it throws, so the fields assigned before that cell
		// keep their new values and the rest keep their old ones.
		hp = reader.GetField<int>(0);
		mp = reader.GetField<int>(1);
		mpRegen = reader.GetField<int>(2);
		attackPoint = reader.GetField<int>(3);
		movePoint = reader.GetField<float>(4);
		dr = reader.GetField<float>(5);
		cr = reader.GetField<float>(6);
		dgrf = reader.GetField<float>(7);
		hr = reader.GetField<float>(8);
		car = reader.GetField<float>(9);
		cadr = reader.GetField<float>(10);
		mastery = reader.GetField<float>(11);
		// The last two columns are read as bytes, so their cells must hold whole numbers from 0 to
		// 255.
		statCombatpower = reader.GetField<byte>(12);
		skillCombatpower = reader.GetField<byte>(13);
	}

	/// <summary>
	/// Any index outside 0 to 13, such as -1 or 14, falls through to null. The managers call
	/// ToString on the result to match rows by value.
	/// </summary>
	public object GetValueAtIndex(int index) {
		switch (index) {
					case 0:
						return hp;
					case 1:
						return mp;
					case 2:
						return mpRegen;
					case 3:
						return attackPoint;
					case 4:
						return movePoint;
					case 5:
						return dr;
					case 6:
						return cr;
					case 7:
						return dgrf;
					case 8:
						return hr;
					case 9:
						return car;
					case 10:
						return cadr;
					case 11:
						return mastery;
					case 12:
						return statCombatpower;
					case 13:
						return skillCombatpower;
		}
			return null;
	}

	/// <summary>
	/// Assigns every field of other from this row, replacing what other held; other must not be
	/// null.
	/// </summary>
	public void CopyTo(CombatPowerTable other) {
				other.hp = hp;
				other.mp = mp;
				other.mpRegen = mpRegen;
				other.attackPoint = attackPoint;
				other.movePoint = movePoint;
				other.dr = dr;
				other.cr = cr;
				other.dgrf = dgrf;
				other.hr = hr;
				other.car = car;
				other.cadr = cadr;
				other.mastery = mastery;
				other.statCombatpower = statCombatpower;
				other.skillCombatpower = skillCombatpower;
	}
}
