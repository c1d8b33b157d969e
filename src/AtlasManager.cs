using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Finds the UIAtlas that a sprite name is drawn from. Atlases are loaded once from Resources under
/// AtlasPath and kept: an AtlasType names its own atlas ("Common"), or the folder of a family of
/// atlases ("TitleLogo/&lt;name&gt;", "PlayerIcon/&lt;illust&gt;"). Table strings in
/// "ATLAS#SPRITE" form name the atlas by its atlas table key (AtlasTableManager) or by name.
/// An atlas whose art is not shipped is a blank atlas named after it, so sprites still bind.
/// </summary>
public class AtlasManager
{
	private const string AtlasPath = "GUI/Game/Atlas";

	private static Dictionary<string, UIAtlas> atlases = new Dictionary<string, UIAtlas>();

	public static UIAtlas GetAtlasSelf(AtlasType type)
	{
		return LoadAtlas(type.ToString());
	}

	/// <summary>
	/// The atlas called name among the atlases of the type, e.g. (TitleLogo, "Logo_01").
	/// </summary>
	public static UIAtlas GetAtlas(AtlasType type, string name)
	{
		if (Global.IsInvalidValue(name))
		{
			return null;
		}
		return LoadAtlas(string.Format("{0}/{1}", type, name));
	}

	/// <summary>
	/// Each creature illustration (PlayerIcon or MonsterIcon) has an atlas of its own, named like it.
	/// </summary>
	public static UIAtlas GetAtlasAsCreatureIcon(AtlasType type, string spriteName)
	{
		return GetAtlas(type, spriteName);
	}

	/// <summary>
	/// Buff and debuff effect icons have their own sheets; other skill icons are on SkillIcon.
	/// </summary>
	public static AtlasType GetAtlasAsSkillIconName(string iconName)
	{
		if (iconName != null && iconName.Contains("Debuff"))
		{
			return AtlasType.SkillIconDebuff;
		}
		if (iconName != null && iconName.Contains("Buff"))
		{
			return AtlasType.SkillIconBuff;
		}
		return AtlasType.SkillIcon;
	}

	public static UIAtlas GetAtlasAsEquipIcon(string itemImage)
	{
		return GetAtlasSelf(AtlasType.EquipIcon);
	}

	public static UIAtlas GetAtlasAsRuneIcon(string runeImage)
	{
		return GetAtlasSelf(AtlasType.RuneIcon);
	}

	/// <summary>
	/// A soul gear's icon folder is the atlas it is drawn from.
	/// </summary>
	public static UIAtlas GetAtlasAsSoulGearIcon(string iconFolder, string icon)
	{
		return GetAtlas(AtlasType.SoulGearIcon, iconFolder);
	}

	/// <summary>
	/// Item icons of every function are on the common icon sheet.
	/// </summary>
	public static UIAtlas GetAtlasItemFunctionType(ItemFunctionType type)
	{
		return GetAtlasSelf(AtlasType.CommonIcon);
	}

	/// <summary>
	/// The atlas of SpriteManager.GetRewardType's sprite: the event coin's from its table string,
	/// the others from the common icon sheet.
	/// </summary>
	public static UIAtlas GetAtlasRewardType(RewardType type)
	{
		if (type == RewardType.CoinEvent)
		{
			return GetAtlasAsAtalsTableSprite(EventManager.instance.coinEventSprite);
		}
		return GetAtlasSelf(AtlasType.CommonIcon);
	}

	public static UIAtlas GetAtlasAsShopData(ShopData data)
	{
		if (data == null || Global.IsInvalidValue(data.display))
		{
			return null;
		}
		return GetAtlasAsAtalsTableSprite(data.display, data.name);
	}

	public static UIAtlas GetAtlasAsExpeditionLevel(int expeditionLv)
	{
		ExpeditionLevelTable data = ExpeditionLevelTableManager.GetDataWithValue((int)TableKeys.ExpedLv, expeditionLv);
		return data == null ? null : GetAtlasAsAtalsTableSprite(data.icon);
	}

	public static UIAtlas GetAtlasAsExpeditionRegion(int regionID)
	{
		ExpeditionReward data = ExpeditionRewardManager.GetDataWithValue((int)TableKeys.RegionID, regionID);
		return data == null ? null : GetAtlasAsAtalsTableSprite(data.icon);
	}

	/// <summary>
	/// ATLAS#SPRITE -> the atlas. ATLAS is a key of the atlas table (its index column) or, when it is
	/// no number, the atlas name itself; a string without '#' has no atlas (null). shopDataName is
	/// the caller's row name, not part of the lookup.
	/// </summary>
	public static UIAtlas GetAtlasAsAtalsTableSprite(string display, string shopDataName = "")
	{
		if (Global.IsInvalidValue(display))
		{
			return null;
		}
		int mark = display.IndexOf('#');
		if (mark <= 0)
		{
			return null;
		}
		string atlasName = display.Substring(0, mark);
		int key;
		if (int.TryParse(atlasName, out key))
		{
			AtlasTable row = AtlasTableManager.instance == null ? null : AtlasTableManager.GetAtlasTableAtIndexValue(key);
			if (row == null)
			{
				return null;
			}
			atlasName = row.atlas;
		}
		return LoadAtlas(atlasName);
	}

	/// <summary>
	/// Attendance rewards name their icon the same way as the tables (ATLAS#SPRITE).
	/// </summary>
	public static UIAtlas GetAtlasAsAtalsTableAttendanceSprite(string display, string shopDataName = "")
	{
		return GetAtlasAsAtalsTableSprite(display, shopDataName);
	}

	private static UIAtlas LoadAtlas(string path)
	{
		UIAtlas atlas;
		if (atlases.TryGetValue(path, out atlas) && atlas != null)
		{
			return atlas;
		}
		atlas = Resources.Load(string.Format("{0}/{1}", AtlasPath, path), typeof(UIAtlas)) as UIAtlas;
		if (atlas == null)
		{
			GameObject blank = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
			Object.DontDestroyOnLoad(blank);
			atlas = blank.AddComponent<UIAtlas>();
		}
		atlases[path] = atlas;
		return atlas;
	}
}
