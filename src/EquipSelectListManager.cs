/*
 * Loads a table of equipment selection rows from one fixed asset bundle on first access. It
 * answers lookups by group id, row index or any column value. The bundle name never varies and no
 * language event reloads it. The cache methods save and restore the rows as JSON through ES2.
 */
using UnityEngine;

[System.Serializable]
public class EquipSelectList
{
    public int tableId;
    public int equipListId;
    public uint equipCode;
    public int probability;
    
    /// <summary>
    /// Column numbers 0 to 3 follow field order, and equipCode is boxed as uint. Any other number
    /// returns a boxed int 0.
    /// </summary>
    public object GetValueAtIndex(int fieldNo)
    {
        switch (fieldNo)
        {
        case 0:  return  this.tableId;
        case 1:  return  this.equipListId;
        case 2:  return  this.equipCode;
        case 3:  return  this.probability;
        default: return  0;
        }
    }
}


public class EquipSelectListManager : ScriptableObject
{
    public EquipSelectList[] data
    {
        get{ return _data; }
    }
    
    [SerializeField]
    private EquipSelectList[] _data = new EquipSelectList[0];
    
    /// <summary>
    /// Returns every row of the group (equipListId) in table order, or an empty array when none
    /// match.
    /// </summary>
    public EquipSelectList[] GetEquipSelectDataAsGroupID(int id)
    {
        return System.Array.FindAll<EquipSelectList>(data, delegate(EquipSelectList element)
        {
            return element.equipListId == id;
        });
    }
    
    static EquipSelectListManager _instance;
    
    public static EquipSelectListManager instance
    {
        get { return LoadInstance(); }
    }
    
    private static EquipSelectListManager LoadInstance()
    {
        if (null == _instance)
        {
            string assetBundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", "equipselectlist_cn", false);
            _instance = ResourceManager.LoadResourceFromAssetBundle<EquipSelectListManager>(assetBundlePath, "equipselectlist_cn", false );
        }
        return _instance;
    }

    /// <summary>
    /// Matches on equipListId rather than tableId, so only the first row of a group comes back.
    /// GetEquipSelectDataAsGroupID returns all of them.
    /// </summary>
    public static EquipSelectList GetData(int id)
    {
        foreach (EquipSelectList data in instance.data)
        {   
            if (data.equipListId == id)
            {
                return data;
            }   
        }       
        return null;
    }

    public static EquipSelectList GetDataAtIndex(int index)
    {
        if (index >= 0 && index < instance.data.Length)
        {
            return  instance.data[index];
        }
        
        return null;
    }

    public static EquipSelectList GetDataWithValue(int fieldNo, object value)
    {
        foreach (EquipSelectList data in instance.data)
        {   
            object dataValue = data.GetValueAtIndex(fieldNo);        
            // Compares as text, so an int argument 5 matches a uint equipCode of 5. The value and
            // every row must be non-null for the ToString calls.
            if (dataValue.ToString() == value.ToString())
            {
                return data;
            }   
        }       
        return null;
    }

    public static int GetIndexWithValue(int fieldNo, object value)
    {
        EquipSelectList[] datas = instance.data;    
        for (int i=0; i<datas.Length; ++i)
        {
            // Null rows are skipped, and -1 means no row matched.
            if (null == datas[i])
                continue;   
            object dataValue = datas[i].GetValueAtIndex(fieldNo);
            if (dataValue.ToString() == value.ToString())
            {
                return i;
            }
        }
        return -1;
    }

    // Save & Load Cache Datas
    //////////////////////////////////////////////////////////////////////////
    public void SaveDataCache()
    {
        string dataJson = UtilFunc.JsonSerialize( _data );
        string fileName = GetCacheFileName();
        ES2.Save<string>( dataJson, fileName );
    }

    public void LoadDataCache()
    {
        string fileName = GetCacheFileName();
        if( !ES2.Exists( fileName ) ) return;

        string dataJson = ES2.Load<string>( fileName );
        _data = UtilFunc.JsonDeserialize<EquipSelectList[]>( dataJson );
    }

    public bool IsHaveDataCache()
    {
        string fileName = GetCacheFileName();
        return ES2.Exists( fileName );
    }

    string GetCacheFileName()
    {
        string fileName = "EquipSelectList_CN";
        return fileName;
    }
}
