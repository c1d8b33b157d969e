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

public class levelEnchantTable {
	public const byte iLevel	= 0;
	public const byte iExp	= 1;

#if !SERVER
	[SerializeField]
#endif
	private int _level;
#if !SERVER
	[SerializeField]
#endif
	private int _exp;

	public int level {
		get { return _level; }
		set { _level = value; }
	}

	public int exp {
		get { return _exp; }
		set { _exp = value; }
	}


	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		level = reader.GetField<int>(0);
		exp = reader.GetField<int>(1);
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
			case 0: return level;
			case 1: return exp;
		}

		return null;
	}

	public void CopyTo(levelEnchantTable other) {
		other.level = level;
		other.exp = exp;
	}
}
