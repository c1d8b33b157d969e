/* ==========================================================
 * 数据表管理器
 * 数据表产品目录_IOS代码
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Holds rows of a two-column price table for iOS product codes and serves them through a lazily
/// loaded singleton asset. ReadData fills each row from one CSV record by column position. The
/// manager's static lookups then find rows by price code, by array position, or by any column's
/// string form. The whole array can be saved to an ES2 cache entry as JSON and restored from it
/// later, and that restore replaces the array wholesale.
/// </summary>
[System.Serializable]
public class ProductCodeIOS
{
    /// <summary>
    /// Column numbers used by both the GetField calls in ReadData and the switch in
    /// GetValueAtIndex, so the three must stay in step.
    /// </summary>
    public const byte iPriceId = 0;
    public const byte iProductId = 1;

    //价格码
    [SerializeField]
    private int    _priceId;
    //苹果使用代码
    [SerializeField]
    private string _productId;

    public int priceId
    {
        get { return _priceId; }
        set { _priceId = value; }
    }

    public string productId
    {
        get { return _productId; }
        set { _productId = value; }
    }



    public void ReadData(CsvReader reader)
    {
        if (reader == null) return;
        // An empty record is skipped, and both fields keep whatever they held before.
        if (reader.IsRecordEmpty()) return;

        priceId = reader.GetField<int>(0);
        productId = reader.GetField<string>(1);

    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case (int)ProductCodeIOS.iPriceId: return priceId;
            case (int)ProductCodeIOS.iProductId: return productId;
            // Any index other than 0 or 1 gives null.
            default: return null;
        }
    }
    
    public void CopyTo(ProductCodeIOS other)
    {
        other.priceId = this.priceId;
        other.productId = this.productId;
    }
    
}

public class ProductCodeIOSManager : ScriptableObject
{
    private static ProductCodeIOSManager _instance = null;

    [SerializeField]
    private ProductCodeIOS[] _data = new ProductCodeIOS[0];

    public ProductCodeIOS[] data
    {
        get { return _data; }
    }

    public static ProductCodeIOSManager instance
    {
        get { return LoadInstance(); }
    }

    private static ProductCodeIOSManager LoadInstance()
    {
        // Only the first access, or an access after the cached asset compares equal to null,
        // reaches the asset bundle; every other call returns the cached object.
        if (_instance == null)
        {
            string asset_name = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "productcodeios_cn");
            _instance = (ProductCodeIOSManager)ResourceManager.LoadResourceFromAssetBundle<ProductCodeIOSManager>(asset_name, "productcodeios_cn");
        }

        return _instance;
    }

    public static ProductCodeIOS GetData(int id)
    {
        foreach (ProductCodeIOS data in instance.data)
        {
            // Linear scan that returns the first row with a matching price code, or null when none
            // matches.
            if (data.priceId == id) return data;
        }

        return null;
    }

    public static ProductCodeIOS GetDataAtIndex(int index)
    {
        if ((index >= 0) && (index < instance.data.Length))
        {
            return instance.data[index];
        }
        else
        {
            return null;
        }
    }

    public static ProductCodeIOS GetDataWithValue(int fieldNo, object value)
    {
        foreach (ProductCodeIOS data in instance.data)
        {
            var tmp_value = data.GetValueAtIndex(fieldNo);
            if (tmp_value.ToString() == value.ToString())
            {
                return data;
            }
        }

        return null;
    }

	public static int GetIndexWithValue(int fieldNo, object value)
	{
		var list = instance.data;
		
		for (int i = 0; i < list.Length; ++i)
		{
			// Null entries are skipped here. The returned position can be passed straight to
			// GetDataAtIndex, and -1 means no row matched.
			if (list[i] == null) continue;
			
			var tmp_value = list[i].GetValueAtIndex(fieldNo);
			if (tmp_value.ToString() == value.ToString())
			{
				return i;
			}
		}
		
		return -1;
	}

    public void SaveDataCache()
    {
        // Serializes the entire array to JSON and stores it under a fixed key, overwriting any
        // earlier cache for this table.
        var buffer = UtilFunc.JsonSerialize(_data);

        var cache_file_name = GetCacheFileName();
        ES2.Save<string>(buffer, cache_file_name);
    }

    public void LoadDataCache()
    {
        var cache_file_name = GetCacheFileName();

        if (ES2.Exists(cache_file_name) == false) return;

        string buffer = ES2.Load<string>(cache_file_name);
        _data = UtilFunc.JsonDeserialize<ProductCodeIOS[]>(buffer);
    }

    public bool IsHaveDataCache()
    {
        var cache_file_name = GetCacheFileName();
        return ES2.Exists(cache_file_name);
    }

    string GetCacheFileName()
    {
        string file_name = "ProductCodeIOS_CN";

        return file_name;
    }
}

public class ProductCodeIOSManager_CN : ProductCodeIOSManager
{
}
