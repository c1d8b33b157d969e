using UnityEngine;

/// <summary>
/// Transcendence limit for one equipType and secretGrade pair.
/// </summary>
[System.Serializable]
public class TranscendTable
{
	[SerializeField]
	private byte					_equipType;
	[SerializeField]
	private byte					_secretGrade;
	[SerializeField]
	private byte					_transcendMax;
	public byte equipType
	{
		get { return _equipType; }
		set { _equipType = value; }
	}
	
	public byte secretGrade
	{
		get { return _secretGrade; }
		set { _secretGrade = value; }
	}
	
	public byte transcendMax
	{
		get { return _transcendMax; }
		set { _transcendMax = value; }
	}
	
	/// <summary>
	/// A missing reader or an empty record returns early. All three columns are bytes, so values
	/// must lie between 0 and 255.
	/// </summary>
	public void ReadData(CsvHelper.CsvReader reader)
	{
		if(reader == null || reader.IsRecordEmpty())
			return;
		equipType					= reader.GetField<byte>(0);
		secretGrade					= reader.GetField<byte>(1);
		transcendMax					= reader.GetField<byte>(2);
	}

	public const byte iEquipType	= 0;
	public const byte iSecretGrade	= 1;
	public const byte iTranscendMax	= 2;
	
	/// <summary>
	/// Returns null for any index outside 0..2.
	/// </summary>
	public object GetValueAtIndex (int index)
	{
		switch(index)
		{
		case 0:	return equipType;
		case 1:	return secretGrade;
		case 2:	return transcendMax;
		}
		return null;
	}
	
	public void CopyTo(TranscendTable other)
	{
		other.equipType = equipType ;
		other.secretGrade = secretGrade ;
		other.transcendMax = transcendMax ;
	}

}

public class TranscendTableManager : ScriptableObject {

	//-------------------------------------------------
	//These functions should be declared in each manager
	//-------------------------------------------------
	#region Instance
	static TranscendTableManager _instance = null;
	[SerializeField] private	TranscendTable[]	_data = new TranscendTable[0];
	public TranscendTable[] data
	{
		get { return _data; }
	}
	public static TranscendTableManager instance
	{
		get { return LoadInstance(); }
	} 
	
	private static TranscendTableManager LoadInstance()
	{
		if(_instance == null) {
			string path = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "transcendtable_cn");
			_instance = ResourceManager.LoadResourceFromAssetBundle<TranscendTableManager>(path, "transcendtable_cn");
		}
		return _instance;
	}
	//-------------------------------------------------
	//GetData Methods
	//-------------------------------------------------
	public static TranscendTable GetData(int id)
	{
		return null;

	}
	
	public static TranscendTable GetDataAtIndex(int index)
	{
		if(index < 0 || index >= instance.data.Length)
			return null;
		return instance.data[index];
	}
	
	/// <summary>
	/// Matches a single field only. Searching by equipType returns the first row of that type,
	/// whatever its secretGrade.
	/// </summary>
	public static TranscendTable GetDataWithValue(int fieldNo, object value)
	{
		foreach(TranscendTable data in instance.data)
		{
			object compareToValue = data.GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return data;
		}
		return null;
	}
	
	/// <summary>
	/// Skips null rows and returns -1 when nothing matches.
	/// </summary>
	public static int GetIndexWithValue(int fieldNo, object value)
	{
		TranscendTable[] list = instance.data;
		for(int i=0; i<list.Length; ++i)
		{
			if(list[i] == null) continue;
			object compareToValue = list[i].GetValueAtIndex(fieldNo);
			if (compareToValue.ToString() == value.ToString())
				return i;
		}
		return -1;
	}
	#endregion
}
