/// <summary>
/// Key column numbers for GetDataWithValue of the expedition tables: the level column of the
/// expedition level table and the region column of the expedition reward table.
/// </summary>
public enum TableKeys
{
	ExpedLv = 1,
	RegionID = 0,
}
