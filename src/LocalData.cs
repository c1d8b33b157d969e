/*
 * Stores per-creature option objects as JSON files. LocalData loads and saves any class through
 * the UtilFunc JSON helpers and returns a fresh default object when the file is missing or the
 * read fails. CreatureOptionManager is a singleton that keeps one CreatureOption per base creature
 * id; it loads each option from a file named by lord id and base id the first time it is asked
 * for, and writes it back on request.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;

/// <summary>
/// local data
/// </summary>
public class LocalData
{
	/// <summary>
	/// A missing file gives a new default object without any read; an exception while reading or
	/// parsing is logged and also gives a new default.
	/// </summary>
	public static OptionData LoadOption<OptionData>(string fullPathName) where OptionData : class, new()
	{
		OptionData opt = null;

		StreamReader sr = null;
		
		if (false == File.Exists(fullPathName))
		{
			opt = new OptionData();
			return opt;
		}
		
		try
		{
			sr = new StreamReader(fullPathName);
			string datastr = sr.ReadToEnd();
			
			sr.Dispose();
			sr = null;
			
			opt = UtilFunc.JsonDeserialize<OptionData>(datastr);
		}
		catch(System.Exception e)
		{
			if(sr != null)
			{
				sr.Dispose();
			}
			sr = null;

			Debug.Log(e);
			opt = new OptionData();
		}
		
		return opt;
	}

	/// <summary>
	/// Errors are logged and not rethrown, so the caller is not told that the save failed.
	/// </summary>
	public static void SaveOption<OptionData>(string fullPathName, OptionData data) where OptionData : class
	{
		StreamWriter sw = null;
		try
		{
			sw = new StreamWriter(fullPathName);

			string datastr = UtilFunc.JsonSerialize(data);

			sw.Write(datastr);
			sw.Dispose();
			sw = null;
		}
		catch(System.Exception e)
		{
			if(sw != null)
			{
				sw.Dispose();
			}
			sw = null;

			Debug.Log(e);
		}
	}

}

public class CreatureOption
{
    public int baseCreatureID;
    /// <summary>
    /// Defaults to true, true, false, set by the constructor.
    /// </summary>
    public bool[] isShowSoulGear = new bool[3];

    public CreatureOption()
    {
        for(int i = 0; i < isShowSoulGear.Length; ++i)
        {
            if(i == 2)
            {
                isShowSoulGear[i] = false;
            }
            else
            {
                isShowSoulGear[i] = true;
            }
        }
    }
}

public class CreatureOptionManager
{
    Dictionary<int, CreatureOption> creatureOptionContainer = new Dictionary<int, CreatureOption>();

    CreatureOptionManager()
    { 
        
    }

    static readonly CreatureOptionManager _instance = new CreatureOptionManager();
    public static CreatureOptionManager instance
	{ 
		get
        {
            return _instance;
		}
    }

    public CreatureOption GetCreatureOption(int creatureID)
    {
        CreatureOption opt;
        // Different creature ids that map to the same base id share one cached option.
        int baseCreatureID = GameRule.GetCreatureID(creatureID);
        if(creatureOptionContainer.TryGetValue(baseCreatureID, out opt))
        { 
            return opt;
        }

        string fullFileName = GetOptionFullPathFileName(baseCreatureID);

        opt = LocalData.LoadOption<CreatureOption>(fullFileName);
        opt.baseCreatureID = baseCreatureID;
        // Cached before the array check below; the check then replaces the array on that same
        // cached object.
        creatureOptionContainer[opt.baseCreatureID] = opt;

        // A loaded array shorter than 3 is padded with false; for example, [true, false] becomes
        // [true, false, false].
        if (opt.isShowSoulGear.Length < 3)
        {
            bool[] isShowSoulGear = new bool[3];

            for(int i = 0; i < opt.isShowSoulGear.Length;++i)
            {
                isShowSoulGear[i] = opt.isShowSoulGear[i];
            }
            opt.isShowSoulGear = isShowSoulGear;
        }

        return opt;
    }

    public void SaveCreatureOption(int creatureID)
    {
        CreatureOption opt;
        int baseCreatureID = GameRule.GetCreatureID(creatureID);
        // Only options already loaded into the cache can be saved; other ids are ignored.
        if (false == creatureOptionContainer.TryGetValue(baseCreatureID, out opt))
        {
            return;
        }
        string fullFileName = GetOptionFullPathFileName(baseCreatureID);

        LocalData.SaveOption<CreatureOption>(fullFileName, opt);
    }

    string GetOptionFullPathFileName(int baseCreatureID)
    {
        // Builds "<data path>/<lord id>.creatureOption.<base id>"; for example, lord 7 and base id
        // 101 give ".../7.creatureOption.101".
        string fileName = string.Format("{0}/{1}.creatureOption.{2}", Global.defaultDataPath
            , LordUserManager.instance.lordData.lordID.ToString(), baseCreatureID.ToString());

        return fileName;
    }
}
