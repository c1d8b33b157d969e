/*
 * Holds route rows linking regions to dungeons and answers region, dungeon and field-value
 * lookups. Region listing consults DungeonDataManager to drop routes without dungeon data and, by
 * default, hidden and infinity sub-stage dungeons. Two specific routes are found by search on
 * first request and kept in instance fields. The table loads lazily and is reused through the
 * instance property, and the rows can be cached to and restored from ES2.
 */
using UnityEngine;
using System.Collections.Generic;

public class RouteDataManager : ScriptableObject
{
    static RouteDataManager _instance;

    [SerializeField] RouteData[] _data = new RouteData[0];

    /// <summary>
    /// Result of GetFirstCooCooDungeonData. It is kept once a match is found and stays null while
    /// none is.
    /// </summary>
    RouteData firstCooCooDungeonData;
    /// <summary>
    /// Backing field for preHideHighHumandRouteData. It is filled on the first access that finds
    /// the route.
    /// </summary>
    RouteData _preHideHighHumandRouteData;

    /// <summary>
    /// Returns a new list in table order, so callers may change it freely.
    /// </summary>
    public static List<RouteData> GetRoutesInRegion(int regionId, bool isSkipHidedDungeon = true, bool isSkipInfinitySubStage = true)
    {
        List<RouteData> backList = new List<RouteData>();

        for (int i = 0; i < instance.data.Length; i++)
		{
            RouteData d = instance.data[i];

            // Routes with no dungeon data are dropped whatever the flags say.
            DungeonData dgData = DungeonDataManager.GetData(d.dgId);
            if (null == dgData)
            {
                continue;
            }

            if (isSkipHidedDungeon && dgData.dgType == (byte)DungeonType.Hide)
            {
                continue;
            }

            if (isSkipInfinitySubStage && dgData.dgType == (byte)DungeonType.InfinitySub)
            {
                continue;
            }

            // The region test comes after the dungeon filters, so only routes that pass every
            // filter are added.
            if (regionId == d.regionId)
            {
                backList.Add(d);
            }
        }

		return backList;
	}

    /// <summary>
    /// 指定したダンジョンを含むルートの取得
    /// </summary>
    /// <param name="dungeonId"></param>
    /// <returns></returns>
    public static RouteData GetRouteAtDungeonId(int dungeonId)
    {
        // First route whose dgId equals dungeonId, or null.
        for (int i = 0; i < instance.data.Length; i++)
        {
            if (instance.data[i].dgId == dungeonId)
            {
                return instance.data[i];
            }
        }

        return null;
    }

    public RouteData GetFirstCooCooDungeonData()
    {
        //何度か取っているはずなのでキャッシュする
        if (null != firstCooCooDungeonData)
        {
            return firstCooCooDungeonData;
        }

        //IDで取ってもよいがは豆アップデートで死ぬため…
        foreach (RouteData data in instance.data)
        {
            // Takes the first row in the first Coocoo region whose routeId is the MID path. If
            // none exists the field stays null, and the search runs again on the next call.
            if (data.regionId != GameDefs.CoocooRegionID[0])
            {
                continue;
            }

            if (data.routeId != (int)Map.RoutePath.MID)
            {
                continue;
            }
            firstCooCooDungeonData = data;
            break;
        }

        return firstCooCooDungeonData;
    }

    /// <summary>
    /// 今実際にフィールドで取得しているミドルの直前のルート
    /// </summary>
    /// <returns></returns>
    public RouteData preHideHighHumandRouteData
    {
        get
        {
            //アップデートで直前がかわるなら無理
            if (null == _preHideHighHumandRouteData)
            {
                // Searches the routeId field for this fixed value. A null result is not kept, so
                // each access searches again until the route is found.
                _preHideHighHumandRouteData = GetDataWithValue((int)RouteData.FieldIndex.routeId, 1081696);    //アップデートでIDを修正して
            }

            return _preHideHighHumandRouteData;
        }
    }

    public RouteData[] data
    {
        get { return _data; }
    }

    public static RouteDataManager instance 
    { 
        get 
        {
            return LoadInstance();
        } 
    }

    static RouteDataManager LoadInstance()
    {
        // Loads only while the cache is null. A failed load is retried on the next access.
        if (_instance == null)
        {
            // データをアセットバンドルから検索し、なければリソースフォルダから探す
            string filePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "routedata_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<RouteDataManager>(filePath, "routedata_cn", false);
        }

        return _instance;
    }

    public static RouteData GetData(int id)
    {
        // Matches id against regionId, so this returns the first route of that region, or null.
        foreach (RouteData data in instance.data)
        {
            if (data.regionId == id)
            {
                return data;
            }
        }

        return null;
    }

    public static RouteData GetDataAtIndex(int index)
    {
        // Out-of-range indexes give null.
        if (index >= 0	&& index < instance.data.Length)
        {
            return instance.data[index];
        }

        return null;
    }

    /// <summary>
    /// CSV内の指定したフィールドから value の値を検索する
    /// </summary>
    /// <param name="fieldNo"></param>
    /// <param name="value"></param>
    /// <returns></returns>
    public static RouteData GetDataWithValue(int fieldNo, object value)
    {
        foreach (RouteData data in instance.data)
        {
            object compData = data.GetValueAtIndex(fieldNo);

            // String comparison, so numeric and text values with the same form match.
            if (compData.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        for (int i = 0; i < instance.data.Length; i++)
        {
            // Null entries are skipped, and -1 means no match.
            if (instance.data[i] == null)
            {
                continue;
            }

            object compData = instance.data[i].GetValueAtIndex(fieldNo);

            if (compData.ToString() == value.ToString())
            {
                return i;
            }
        }

        return -1;
    }

    // データのキャッシュ保存
    public void SaveDataCache()
    {
        // Stores the rows as JSON text for LoadDataCache.
        string text = UtilFunc.JsonSerialize(_data);

        string fileName = GetCacheFileName();
        ES2.Save<string>(text, fileName);
    }

    // データのキャッシュ読み込み
    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        // Missing cache leaves the current rows.
        if ( !ES2.Exists(fileName) )
        {
			return;
        }

        string text = ES2.Load<string>(fileName);
        // Replaces the whole array. The two cached routes are not reset here.
        _data = UtilFunc.JsonDeserialize<RouteData[]>(text);
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists(fileName);
    }

    // キャッシュ保存用のファイル名
    string GetCacheFileName()
    {
        // One fixed name for save, load and the existence check.
        string fileName = "RouteData" + "_CN";

        return fileName;
    }
}
