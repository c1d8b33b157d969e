/* ==========================================================
 * 数据表管理器
 * 数据表产品目录_谷歌代码
 * ==========================================================
 */

using UnityEngine;
using System.Xml.Serialization;
using CsvHelper;
using System;

/// <summary>
/// Holds rows of a two-column price table and serves them through a lazily loaded singleton asset.
/// Each row pairs an integer price code with a product code string. ReadData fills a row from one
/// CSV record, GetValueAtIndex reads a field by column number, and the manager's static lookups
/// scan the one shared array in order. The manager can write that array to an ES2 cache entry as
/// JSON and later replace it from that entry, so SaveDataCache has to run before LoadDataCache has
/// anything to restore.
/// </summary>
[System.Serializable]
public class ProductCodeGoogle
{
    /// <summary>
    /// Column positions shared by ReadData and GetValueAtIndex. Adding a column means adding a
    /// constant here, a GetField call at that position and a matching switch case.
    /// </summary>
    public const byte iPriceId = 0;
    public const byte iProductId = 1;

    //价格码
    [SerializeField]
    private int    _priceId;
    //谷歌使用代码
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
        // When IsRecordEmpty reports true, the method returns without touching either field, so a
        // reused object keeps its earlier values.
        if (reader.IsRecordEmpty()) return;

        priceId = reader.GetField<int>(0);
        productId = reader.GetField<string>(1);

    }

    public object GetValueAtIndex(int index)
    {
        switch (index)
        {
            case (int)ProductCodeGoogle.iPriceId: return priceId;
            case (int)ProductCodeGoogle.iProductId: return productId;
            default: return null;
        }
    }
    
    public void CopyTo(ProductCodeGoogle other)
    {
        other.priceId = this.priceId;
        other.productId = this.productId;
    }
    
}

public class ProductCodeGoogleManager : ScriptableObject
{
    /// <summary>
    /// The _CN subclass inherits this same static field, so the base type and the subclass share
    /// one cached instance.
    /// </summary>
    private static ProductCodeGoogleManager _instance = null;

    [SerializeField]
    private ProductCodeGoogle[] _data = new ProductCodeGoogle[0];

    public ProductCodeGoogle[] data
    {
        get { return _data; }
    }

    public static ProductCodeGoogleManager instance
    {
        get { return LoadInstance(); }
    }

    private static ProductCodeGoogleManager LoadInstance()
    {
        // Unity's overloaded == also treats a destroyed asset as null. A destroyed asset or a load
        // that returned null is therefore retried on the next access to instance.
        if (_instance == null)
        {
            string asset_name = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "productcodegoogle_cn");
            _instance = (ProductCodeGoogleManager)ResourceManager.LoadResourceFromAssetBundle<ProductCodeGoogleManager>(asset_name, "productcodegoogle_cn");
        }

        return _instance;
    }

    public static ProductCodeGoogle GetData(int id)
    {
        foreach (ProductCodeGoogle data in instance.data)
        {
            // Returns the first row whose price code matches. Rows after a duplicate price code
            // are never reached, and no match gives null.
            if (data.priceId == id) return data;
        }

        return null;
    }

    public static ProductCodeGoogle GetDataAtIndex(int index)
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

    public static ProductCodeGoogle GetDataWithValue(int fieldNo, object value)
    {
        foreach (ProductCodeGoogle data in instance.data)
        {
            var tmp_value = data.GetValueAtIndex(fieldNo);
            // Both sides are compared as strings, so the int 5 and the string "5" both match a
            // priceId of 5. fieldNo must be a valid column, because the field value has ToString
            // called on it directly.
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
        var buffer = UtilFunc.JsonSerialize(_data);

        var cache_file_name = GetCacheFileName();
        ES2.Save<string>(buffer, cache_file_name);
    }

    public void LoadDataCache()
    {
        var cache_file_name = GetCacheFileName();

        if (ES2.Exists(cache_file_name) == false) return;

        string buffer = ES2.Load<string>(cache_file_name);
        _data = UtilFunc.JsonDeserialize<ProductCodeGoogle[]>(buffer);
    }

    public bool IsHaveDataCache()
    {
        var cache_file_name = GetCacheFileName();
        return ES2.Exists(cache_file_name);
    }

    string GetCacheFileName()
    {
        string file_name = "ProductCodeGoogle_CN";

        return file_name;
    }
}

public class ProductCodeGoogleManager_CN : ProductCodeGoogleManager
{
}
