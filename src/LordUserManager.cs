using UnityEngine;

/// <summary>
/// Holds the signed-in player's lord: the account side (LordUser: goods, stamina, attendance) and
/// the lord character (LordData: id, level, gauge, mastery), the rewards of the dungeon being
/// played, and the lobby model. It runs as a component so that the stamina and online-time
/// clocks of LordUser advance every frame.
/// </summary>
public class LordUserManager : MonoBehaviour
{
	/// <summary>The lord skill can be cast once the gauge holds this much.</summary>
	private const int LordGaugeMax = 15;

	private static LordUserManager _instance;

	/// <summary>
	/// Looks for an existing LordUserManager first, then makes one (kept across scenes, under
	/// GameApp when there is one).
	/// </summary>
	public static LordUserManager instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = GameObject.FindObjectOfType(typeof(LordUserManager)) as LordUserManager;
				if (_instance == null)
				{
					GameObject singleton = new GameObject("LordUserManager");
					_instance = singleton.AddComponent<LordUserManager>();
					if (GameApp.instance != null)
					{
						singleton.transform.parent = GameApp.instance.transform;
					}
					else
					{
						DontDestroyOnLoad(singleton);
					}
				}
			}
			return _instance;
		}
	}

	private LordUser _lordUser = new LordUser();
	private LordData _lordData = new LordData();
	private DungeonClientReward _dungeonClientReward = new DungeonClientReward();
	private DungeonServerReward _dungeonServerReward = new DungeonServerReward();
	private GameObject _lordModel;

	public LordUser lordUser { get { return _lordUser; } }
	public LordData lordData { get { return _lordData; } }

	/// <summary>The player's own lord (the one signed in), as guild, friend and team code ask.</summary>
	public LordData myLordData { get { return _lordData; } }

	/// <summary>The signed-in lord's id, which chat messages carry to tell the player's own lines.</summary>
	public long originalLordID { get { return _lordData.lordID; } }

	/// <summary>What the client counts during the dungeon being played (kills, genes, win or loss).</summary>
	public DungeonClientReward dungeonClientReward { get { return _dungeonClientReward; } }

	/// <summary>What the server gave for the last dungeon result.</summary>
	public DungeonServerReward dungeonServerReward { get { return _dungeonServerReward; } }

	/// <summary>The lord's model shown in the lobby, made on first use.</summary>
	public GameObject lordModel
	{
		get
		{
			if (_lordModel == null)
			{
				_lordModel = ResourceManager.CreateLordPrefabInLobby();
			}
			return _lordModel;
		}
	}

	public bool lordGaugeFull
	{
		get { return _lordData.lordGauge >= LordGaugeMax; }
	}

	private void Update()
	{
		_lordUser.Update();
	}

	/// <summary>
	/// Fills the lord gauge by the given points up to its maximum. A skill effect shows the new
	/// gauge at once; an attack lets the gauge window play its filling.
	/// </summary>
	public void AddLordGause(int point, bool isImmediately)
	{
		int gauge = Mathf.Clamp(_lordData.lordGauge + point, 0, LordGaugeMax);
		if (gauge == _lordData.lordGauge)
		{
			return;
		}
		_lordData.SetLordGauge(gauge);
		EventGenerator.instance.UpdateLordInfo(LordFlag.LordGauge, isImmediately ? LordFlagParameter.LordGaugeImmediatelyUpdate : LordFlagParameter.None);
	}

	/// <summary>Empties the gauge once the lord skill has been cast.</summary>
	public void InitLordGause()
	{
		_lordData.SetLordGauge(0);
		EventGenerator.instance.UpdateLordInfo(LordFlag.LordGauge, LordFlagParameter.LordGaugeImmediatelyUpdate);
	}

	/// <summary>
	/// Applies the lord record of a server answer. A field the server left out holds the invalid
	/// value and keeps the old one. The inventories, friends and presets take their capacities
	/// from the same record. Returns the flags of what changed; with sendEvent the listeners are
	/// told here, otherwise the caller tells them.
	/// </summary>
	public LordFlag UpdateServerData(LordInfo info, bool sendEvent = true)
	{
		LordFlag flag = LordFlag.None;
		if (info == null)
		{
			return flag;
		}

		if (Global.IsValidValue(info.lord_idx))
		{
			_lordData.lordID = info.lord_idx;
		}
		if (Global.IsValidValue(info.nick_name) && info.nick_name != _lordUser.nickName)
		{
			_lordUser.nickName = info.nick_name;
			flag |= LordFlag.All;
		}
		if (Global.IsValidValue(info.gold) && info.gold != _lordUser.gold)
		{
			_lordUser.gold = info.gold;
			flag |= LordFlag.Gold;
		}
		if (Global.IsValidValue(info.manastone) && info.manastone != _lordUser.manaStone)
		{
			_lordUser.manaStone = info.manastone;
			flag |= LordFlag.ManaStone;
		}
		if (Global.IsValidValue(info.jewelry) && info.jewelry != _lordUser.cash)
		{
			_lordUser.cash = info.jewelry;
			flag |= LordFlag.All;
		}
		if (Global.IsValidValue(info.cash_jewelry) && info.cash_jewelry != _lordUser.cashJewelry)
		{
			_lordUser.cashJewelry = info.cash_jewelry;
			flag |= LordFlag.All;
		}
		if (Global.IsValidValue(info.coin) && info.coin != _lordUser.coin)
		{
			_lordUser.coin = info.coin;
			flag |= LordFlag.All;
		}
		if (Global.IsValidValue(info.friendship_point) && info.friendship_point != _lordUser.friendShipPoint)
		{
			_lordUser.friendShipPoint = info.friendship_point;
			flag |= LordFlag.All;
		}
		if (Global.IsValidValue(info.lord_level) && info.lord_level != _lordData.lordLevel)
		{
			_lordData.lordLevel = info.lord_level;
			flag |= LordFlag.Level;
		}
		if (Global.IsValidValue(info.experience) && info.experience != _lordData.exp)
		{
			_lordData.exp = info.experience;
			flag |= LordFlag.Level;
		}
		if (Global.IsValidValue(info.bt_lord_point) && info.bt_lord_point != _lordData.battlePoint)
		{
			_lordData.battlePoint = info.bt_lord_point;
			flag |= LordFlag.Level;
		}
		if (Global.IsValidValue(info.ut_lord_point) && info.ut_lord_point != _lordData.supportPoint)
		{
			_lordData.supportPoint = info.ut_lord_point;
			flag |= LordFlag.Level;
		}
		// The refill interval before the stamina: SetStamina starts its countdown from it.
		if (Global.IsValidValue(info.stamina_update_time))
		{
			_lordUser.updataTimeStamina = info.stamina_update_time;
		}
		int stamina = Global.IsValidValue(info.stamina) ? info.stamina : _lordUser.stamina;
		if (Global.IsValidValue(info.max_stamina) && (info.max_stamina != _lordUser.maxStamina || stamina != _lordUser.stamina))
		{
			_lordUser.SetStamina(stamina, info.max_stamina);
			flag |= LordFlag.Stamina;
		}
		if (Global.IsValidValue(info.nightmare_stamina) && Global.IsValidValue(info.max_nightmare_stamina)
			&& (info.nightmare_stamina != _lordUser.nightmareStamina || info.max_nightmare_stamina != _lordUser.maxNightmareStamina))
		{
			_lordUser.SetNightmareStamina(info.nightmare_stamina, info.max_nightmare_stamina);
			flag |= LordFlag.Stamina;
		}
		if (Global.IsValidValue(info.mastery_reset_count))
		{
			_lordData.masteryResetCount = info.mastery_reset_count;
		}

		InventoryMonsterManager.instance.UpdateServerData(info);
		InventoryEquipmentManager.instance.UpdateServerData(info);
		InventoryRuneManager.instance.UpdateServerData(info);
		FriendManager.instance.UpdateServerData(info);
		PresetTeamManager.instance.UpdateServerData(info);
		WorldBossPresetTeamManager.instance.UpdateServerData(info);

		if (sendEvent && flag != LordFlag.None)
		{
			EventGenerator.instance.UpdateLordInfo(flag, LordFlagParameter.None);
		}
		return flag;
	}
}
