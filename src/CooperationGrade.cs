/*
 * Holds one row of a cooperation grade table from CSV: a byte grade and two float values. ReadData
 * fills them from a CsvReader record by column position, GetValueAtIndex returns one boxed by the
 * same column number, and CopyTo copies all three onto another instance.
 */
using UnityEngine;
using CsvHelper;

[System.Serializable]
public class CooperationGrade {
	// 협공등급 | 협공 공격력 | 협공 방어력
	public const byte iiCooperationGrade = 0;
	public const byte iCooperationGradeAttack = 1;
	public const byte iCooperationGradeDefence = 2;

	[SerializeField]
	private byte			_cooperationGrade;
	[SerializeField]
	private float			_cooperationGradeAttack;
	[SerializeField]
	private float			_cooperationGradeDefence;

	public byte cooperationGrade { 
		get { return _cooperationGrade; } 
		set { _cooperationGrade = value; }
	}
	public float cooperationGradeAttack { 
		get { return _cooperationGradeAttack; } 
		set { _cooperationGradeAttack = value; }
	}
	public float cooperationGradeDefence { 
		get { return _cooperationGradeDefence; } 
		set { _cooperationGradeDefence = value; }
	}

	/// <summary>
	/// A null reader or an empty record leaves all three properties untouched.
	/// </summary>
	public void ReadData(CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
		{
			return;
		}

		cooperationGrade = reader.GetField<byte>(iiCooperationGrade);
		cooperationGradeAttack = reader.GetField<float>(iCooperationGradeAttack);
		cooperationGradeDefence = reader.GetField<float>(iCooperationGradeDefence);
	}

	/// <summary>
	/// Index 1 returns cooperationGradeAttack boxed as float; indexes other than 0 to 2 return
	/// null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch(index)
		{
			case iiCooperationGrade : return cooperationGrade;
			case iCooperationGradeAttack : return cooperationGradeAttack;
			case iCooperationGradeDefence : return cooperationGradeDefence;
		}

		return null;
	}

	public void CopyTo(CooperationGrade other)
	{
		other.cooperationGrade = cooperationGrade;
		other.cooperationGradeAttack = cooperationGradeAttack;
		other.cooperationGradeDefence = cooperationGradeDefence;
	}
}
