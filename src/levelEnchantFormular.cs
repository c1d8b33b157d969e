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

public class levelEnchantFormular {
	public const byte iSuccess	= 0;
	public const byte iWeight	= 1;
	public const byte iValue	= 2;

#if !SERVER
	[SerializeField]
#endif
	private byte _success;
#if !SERVER
	[SerializeField]
#endif
	private int _weight;
#if !SERVER
	[SerializeField]
#endif
	private float _value;

	public byte success {
		get { return _success; }
		set { _success = value; }
	}

	public int weight {
		get { return _weight; }
		set { _weight = value; }
	}

	public float value {
		get { return _value; }
		set { _value = value; }
	}


	public void ReadData(CsvHelper.CsvReader reader) {
		if (reader == null || reader.IsRecordEmpty()) {
			return;
		}

		success = reader.GetField<byte>(0);
		weight = reader.GetField<int>(1);
		value = reader.GetField<float>(2);
	}

	public object GetValueAtIndex(int index) {
		switch (index) {
			case 0: return success;
			case 1: return weight;
			case 2: return value;
		}

		return null;
	}

	public void CopyTo(levelEnchantFormular other) {
		other.success = success;
		other.weight = weight;
		other.value = value;
	}
}
