using UnityEngine;
using System;
using CsvHelper;
using UnityEngine.Serialization;
#if UNITY_EDITOR
using UnityEditor;
#endif

#if !SERVER
[Serializable]
#endif

public class WorldBossWreckTable {
	public const byte iGoalDistance	= 0;
	public const byte iActionDistance	= 1;

#if !SERVER
	[SerializeField]
#endif
	private byte _goalDistance;
#if !SERVER
	[SerializeField]
#endif
	private byte _actionDistance;

	public byte goalDistance {
		get { return _goalDistance; }
		set { _goalDistance = value; }
	}

	public byte actionDistance {
		get { return _actionDistance; }
		set { _actionDistance = value; }
	}


	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		goalDistance = reader.GetField<byte>(0);
		actionDistance = reader.GetField<byte>(1);
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
			case 0: return goalDistance;
			case 1: return actionDistance;
		}

		return null;
	}

	public void CopyTo(WorldBossWreckTable other) {
		other.goalDistance = goalDistance;
		other.actionDistance = actionDistance;
	}
}
