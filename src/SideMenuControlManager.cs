using UnityEngine;
using System;

/// <summary>
/// Custom asset class to hold an array of SideMenuControl
/// </summary>
public class SideMenuControlManager : ScriptableObject
{

  /// <summary>
  /// The static instance
  /// </summary>
  private static SideMenuControlManager _instance = null;
  [UnityEngine.SerializeField]
  private SideMenuControl[] _data = new SideMenuControl[0];

  /// <summary>
  /// Get the table data
  /// </summary>
  public SideMenuControl[] data
  {
    get
    {
      return _data;
    }
  }



  #region Static methods

  /// <summary>
  /// Get the static instance
  /// </summary>
  public static SideMenuControlManager instance
  {
    get
    {
      return LoadInstance();
    }
  }

  /// <summary>
  /// Load instance DataTable if instance is null
  /// </summary>
  /// <returns></returns>
  private static SideMenuControlManager LoadInstance()
  {
    // Load the instance of SideMenuControlManager (from asset bundle)
    if (_instance == null)
    {
      // Get instance with language
      _instance = CreateInstanceWithLanguage(GameConfig.instance.language);

      // Fall back to Chinese_CN
      if (_instance == null)
        _instance = CreateInstanceWithLanguage(VALRITOLanguage.Chinese_CN);

      // Connect to DataTable unload event
      if (_instance != null)
      {
        // The handler is subscribed once per loaded instance and removed again in OnUnload, so a
        // language switch never leaves two handlers attached.
        EventGenerator.instance.OnUpdateLanguage += _instance.OnUnload;
      }
    }
    return _instance;
  }

  /// <summary>
  /// Create instance with language
  /// </summary>
  /// <param name="language"></param>
  /// <returns></returns>
  private static SideMenuControlManager CreateInstanceWithLanguage(VALRITOLanguage language)
  {
    // Language path and resource title
    string languagePath = (language == VALRITOLanguage.Chinese_CN) ? "sidemenucontrol_cn" : "sidemenucontrol_cn" + language.ToString();

    // Asset bundle path and resource title
    string bundlePath = ResourceManager.GetAssetBundlePath("/Resources/datatable_cn", languagePath, false);

    return ResourceManager.LoadResourceFromAssetBundle<SideMenuControlManager>(bundlePath, languagePath, false);
  }

  /// <summary>
  /// Get a specific SideMenuControl data
  /// </summary>
  /// <param name="id"></param>
  /// <returns></returns>
  public static SideMenuControl GetData(int id)
  {
    // Linear scan returning the first match, so a duplicate menuId hides later rows; every access
    // goes through instance and may trigger a load.
    foreach (SideMenuControl data in instance.data)
    {
      if (data.menuId == id)
        return data;
    }

    return null;
  }

  /// <summary>
  /// GetDataAtIndex
  /// </summary>
  /// <param name="index"></param>
  /// <returns></returns>
  public static SideMenuControl GetDataAtIndex(int index)
  {
    // Out-of-range indexes return null instead of throwing.
    if (index >= 0 && index < instance.data.Length)
      return instance.data[index];

    return null;
  }

  /// <summary>
  /// GetDataWithValue
  /// </summary>
  /// <param name="fieldNo"></param>
  /// <param name="value"></param>
  /// <returns></returns>
  public static SideMenuControl GetDataWithValue(int fieldNo, object value)
  {
    for (int i = 0; i < instance.data.Length; ++i)
    {
      // Values are matched by their ToString text, so an int field matches a string argument of
      // the same digits; a null value or a null field throws.
      object dataValue = instance.data[i].GetValueAtIndex(fieldNo);
      if (dataValue.ToString() == value.ToString())
        return instance.data[i];
    }
    return null;
  }

  /// <summary>
  /// GetIndexWithValue
  /// </summary>
  /// <param name="fieldNo"></param>
  /// <param name="value"></param>
  /// <returns></returns>
  public static int GetIndexWithValue(int fieldNo, object value)
  {
    // Taken once so that a language reload during the loop cannot swap the array being indexed.
    SideMenuControl[] dataArray = instance.data;
    for (int i = 0; i < dataArray.Length; ++i)
    {
      // if the data is null, just skip
      if (dataArray[i] == null)
        continue;

      object dataValue = dataArray[i].GetValueAtIndex(fieldNo);
      if (dataValue.ToString() == value.ToString())
        return i;
    }
    // Minus one means no row matched.
    return -1;
  }

  #endregion

  /// <summary>
  /// Delegate process when table on unload
  /// </summary>
  private void OnUnload()
  {
    // Detach and clear before reloading, so LoadInstance sees null and builds a fresh table for
    // the new language.
    if (null != _instance)
    {
      // Disconnect event
      EventGenerator.instance.OnUpdateLanguage -= _instance.OnUnload;
      _instance = null;
      // Unload assets from resources folder
      Resources.UnloadUnusedAssets();
    }

    // Reloads right away, so later static calls find the new language table already in place.
    LoadInstance();
  }

  // Save to cache
  public void SaveDataCache()
  {
    // Convert data to json
    string content = UtilFunc.JsonSerialize(_data);

    string id = GetCacheFileName();

    // The cache holds the rows as JSON text keyed by a fixed name, so every language shares one
    // cache entry.
    ES2.Save(content, id);
  }

  // Load cache
  public void LoadDataCache()
  {
    string id = GetCacheFileName();
    if (!ES2.Exists(id))
      return;

    string content = ES2.Load<string>(id);
    // Replaces the rows loaded from the bundle; a missing cache leaves them as they are.
    _data = UtilFunc.JsonDeserialize<SideMenuControl[]>(content);
  }

  // Return if cache is atill available
  public bool IsHaveDataCache()
  {
    string id = GetCacheFileName();
    return ES2.Exists(id);
  }

  private string GetCacheFileName()
  {

    return "SideMenuControl_CN";
  }
}

/// <summary>
/// Empty subclass that adds nothing to the base table.
/// </summary>
public class SideMenuControlManager_CN : SideMenuControlManager
{

}
