/*
 * Holds one CSV row of a buff type, a consecutive number and a skill id, with ReadData,
 * GetValueAtIndex and CopyTo all working by column position.
 */
using UnityEngine;
using System;

[Serializable]
public class ConsecutiveBuff {
	public const byte iBuffType = 0;
	public const byte iConsecutiveNo = 1;
	public const byte iSkillId = 2;

    [SerializeField] private byte _buffType;
    [SerializeField] private byte _consecutiveNo;
    [SerializeField] private int _skillId;
    // properties
	public byte buffType { get { return _buffType; } set { _buffType = value; } }
	public byte consecutiveNo { get { return _consecutiveNo; } set { _consecutiveNo = value; } }
	public int skillId { get { return _skillId; } set { _skillId = value; } }

	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) return;
		buffType = reader.GetField<byte>(0);
		consecutiveNo = reader.GetField<byte>(1);
		// skillId alone bypasses GetField<T>: the raw text of column 2 goes through
		// DataFunc.ConvertHexU32 and its result is stored in the int field.
		skillId = DataFunc.ConvertHexU32(reader.GetField(2));
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
					case 0:
						return buffType;
					case 1:
						return consecutiveNo;
					case 2:
						return skillId;
		}
			return null;
	}

	public void CopyTo(ConsecutiveBuff other) {
				other.buffType = buffType;
				other.consecutiveNo = consecutiveNo;
				other.skillId = skillId;
	}
}
