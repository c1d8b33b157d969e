using System;
using UnityEngine;

/// <summary>
/// One route row: a dungeon's place on its region's route, with the dungeons before and after it
/// (-1 where there is none).
/// </summary>
[Serializable]
public class RouteData
{
	/// <summary>
	/// Column numbers of the fields, as ReadData reads them and GetValueAtIndex returns them.
	/// </summary>
	public enum FieldIndex
	{
		routeId,
		regionId,
		dgId,
		predgId,
		nextdgId,
	}

	[SerializeField]
	private int _routeId;

	[SerializeField]
	private int _regionId;

	[SerializeField]
	private int _dgId;

	[SerializeField]
	private int _predgId;

	[SerializeField]
	private int _nextdgId;

	public int routeId
	{
		get { return _routeId; }
		set { _routeId = value; }
	}

	public int regionId
	{
		get { return _regionId; }
		set { _regionId = value; }
	}

	public int dgId
	{
		get { return _dgId; }
		set { _dgId = value; }
	}

	public int predgId
	{
		get { return _predgId; }
		set { _predgId = value; }
	}

	public int nextdgId
	{
		get { return _nextdgId; }
		set { _nextdgId = value; }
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

		routeId = DataFunc.ConvertHexU32(reader.GetField(0));
		regionId = DataFunc.ConvertHexU32(reader.GetField(1));
		dgId = DataFunc.ConvertHexU32(reader.GetField(2));
		predgId = DataFunc.ConvertHexU32(reader.GetField(3));
		nextdgId = DataFunc.ConvertHexU32(reader.GetField(4));
	}

	/// <summary>
	/// The field at a column number; any other number gives null.
	/// </summary>
	public object GetValueAtIndex(int index)
	{
		switch (index)
		{
		case 0:
			return routeId;
		case 1:
			return regionId;
		case 2:
			return dgId;
		case 3:
			return predgId;
		case 4:
			return nextdgId;
		default:
			return null;
		}
	}
}
