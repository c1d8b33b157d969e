/*
 * Holds the outcome of a rune disassembly: the result type, one reward entry per disassembled
 * rune, the instance IDs of runes received, alchemy counts and points before and after, and a
 * set-mod rune ID. SetDisAssemblyReward builds the reward entries from inventory data and
 * on-screen icon positions, and AddRewardRune records received runes. Both only append, so a
 * reused object keeps its earlier entries until Clear is called.
 */
using System.Collections.Generic;

public class RuneDisAssemblyResult : ItemTransformResult
{
	private ResultType _resultType;

	private List<RuneDisassemblyRewardResult> _disassembles;

	private int _RuneGrade;

	private int _beforAlchemyCount;

	private int _rewardAlchemyCount;

	private int _beforAlchemyPoint;

	private int _rewardAlchemyPoint;

	/// <summary>
	/// -1 means no set-mod rune; Clear restores it.
	/// </summary>
	private long _setModRuneInstanceID = -1L;

	private List<long> _RuneInstanceList = new List<long>();

	public ResultType resultType
	{
		get
		{
			return this._resultType;
		}
		set
		{
			this._resultType = value;
		}
	}

	public List<RuneDisassemblyRewardResult> disassembles
	{
		get
		{
			return this._disassembles;
		}
		set
		{
			this._disassembles = value;
		}
	}

	public long setModRuneInstanceID
	{
		get
		{
			return this._setModRuneInstanceID;
		}
		set
		{
			this._setModRuneInstanceID = value;
		}
	}

	public int RuneGrade
	{
		get
		{
			return this._RuneGrade;
		}
		set
		{
			this._RuneGrade = value;
		}
	}

	public int beforAlchemyCount
	{
		get
		{
			return this._beforAlchemyCount;
		}
		set
		{
			this._beforAlchemyCount = value;
		}
	}

	public int rewardAlchemyCount
	{
		get
		{
			return this._rewardAlchemyCount;
		}
		set
		{
			this._rewardAlchemyCount = value;
		}
	}

	public int beforAlchemyPoint
	{
		get
		{
			return this._beforAlchemyPoint;
		}
		set
		{
			this._beforAlchemyPoint = value;
		}
	}

	public int rewardAlchemyPoint
	{
		get
		{
			return this._rewardAlchemyPoint;
		}
		set
		{
			this._rewardAlchemyPoint = value;
		}
	}

	public List<long> RuneInstanceList
	{
		get
		{
			return this._RuneInstanceList;
		}
	}

	/// <summary>
	/// The list is created and emptied here, so disassembles is not null when Clear or
	/// SetDisAssemblyReward first runs.
	/// </summary>
	public RuneDisAssemblyResult() : base(ComposeTypes.RuneDisAssembly)
	{
		if (this._disassembles == null)
		{
			this._disassembles = new List<RuneDisassemblyRewardResult>();
		}
		this._disassembles.Clear();
	}

	/// <summary>
	/// Restores the defaults, except that RuneGrade becomes 1 while a new instance starts at 0.
	/// </summary>
	public override void Clear()
	{
		this._resultType = ResultType.None;
		this._disassembles.Clear();
		this._RuneInstanceList.Clear();
		this._setModRuneInstanceID = -1L;
		this._RuneGrade = 1;
		this._beforAlchemyCount = 0;
		this._rewardAlchemyCount = 0;
		this._beforAlchemyPoint = 0;
		this._rewardAlchemyPoint = 0;
	}

	/// <summary>
	/// For each instance ID, looks the rune up in InventoryRuneManager and copies its rune ID,
	/// enchant count, transcend flag and sell price as reward gold.
	/// </summary>
	public void SetDisAssemblyReward(List<long> rewards)
	{
		long num = -1L;
		InventoryRuneData item = null;
		EquipmentMenuGUI equipmentMenuGUI = GUIManager.instance.GetWindow(WindowType.EquipmentMenu) as EquipmentMenuGUI;
		InventoryRuneGUI inventoryRuneGUI = (equipmentMenuGUI != null) ? equipmentMenuGUI.rightRuneInventory : null;
		UnityEngine.Vector3 vector = UnityEngine.Vector3.zero;
		PortraitIconBase portraitIconBase = null;
		for (int i = 0; i < rewards.Count; i++)
		{
			RuneDisassemblyRewardResult runeDisassemblyRewardResult = new RuneDisassemblyRewardResult();
			num = rewards[i];
			item = InventoryRuneManager.instance.GetItem(num);
			runeDisassemblyRewardResult.Rune_id = item.data.runeId;
			runeDisassemblyRewardResult.Rune_enchant_count = item.enchantCount;
			runeDisassemblyRewardResult.isTranscend = item.IsTranscend();
			portraitIconBase = ((inventoryRuneGUI != null) ? inventoryRuneGUI.GetPortraitAtId(num) : null);
			// The icon position comes from the equipment menu's right rune inventory; when that
			// window or icon is absent, (-1, -1, -1) is stored instead.
			vector = ((portraitIconBase != null) ? portraitIconBase.transform.localPosition : new UnityEngine.Vector3(-1f, -1f, -1f));
			runeDisassemblyRewardResult.position_inventory = vector;
			runeDisassemblyRewardResult.reward_gold = item.data.sellPrice;
			this._disassembles.Add(runeDisassemblyRewardResult);
		}
	}

	public void AddRewardRune(long instanceID)
	{
		this._RuneInstanceList.Add(instanceID);
	}
}
