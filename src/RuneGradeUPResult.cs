/*
 * Records a rune grade-up for display: gold cost, result type, the base rune, the material runes,
 * and six pairs of bonus values (hp, ap, cr, dr, dgr, mastery) from before and after.
 * SetCurrentBaseRune stores the rune and copies its current bonuses, and SetPostBaseRune copies
 * bonuses from a given rune into the post fields without replacing the stored rune. Because the
 * bonuses are copied as floats, each set keeps the values from the moment it was taken, even if
 * the same rune object changes later.
 */
using System.Collections.Generic;

public class RuneGradeUPResult : ItemTransformResult
{
	private ResultType _resultType;

	private int _costGold;

	private float _hpPostRuneBonus;

	private float _hpCurrentRuneBonus;

	private float _apPostRuneBonus;

	private float _apCurrentRuneBonus;

	private float _crPostRuneBonus;

	private float _crCurrentRuneBonus;

	private float _drPostRuneBonus;

	private float _drCurrentRuneBonus;

	private float _dgrPostRuneBonus;

	private float _dgrCurrentRuneBonus;

	private float _postMasteryRuneBonus;

	private float _currentMasteryRuneBonus;

	private InventoryRuneData _baseRuneData;

	/// <summary>
	/// Filled by AddMaterialRune and emptied only by Clear.
	/// </summary>
	private List<InventoryRuneData> _materialRunes = new List<InventoryRuneData>();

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

	public int costGold
	{
		get
		{
			return this._costGold;
		}
		set
		{
			this._costGold = value;
		}
	}

	/// <summary>
	/// The bonus setters are private, so these values change only through SetPostBaseRune,
	/// SetCurrentBaseRune and Clear.
	/// </summary>
	public float hpPostRuneBonus
	{
		get
		{
			return this._hpPostRuneBonus;
		}
		private set
		{
			this._hpPostRuneBonus = value;
		}
	}

	public float hpCurrentRuneBonus
	{
		get
		{
			return this._hpCurrentRuneBonus;
		}
		private set
		{
			this._hpCurrentRuneBonus = value;
		}
	}

	public float apPostRuneBonus
	{
		get
		{
			return this._apPostRuneBonus;
		}
		private set
		{
			this._apPostRuneBonus = value;
		}
	}

	public float apCurrentRuneBonus
	{
		get
		{
			return this._apCurrentRuneBonus;
		}
		private set
		{
			this._apCurrentRuneBonus = value;
		}
	}

	public float crPostRuneBonus
	{
		get
		{
			return this._crPostRuneBonus;
		}
		private set
		{
			this._crPostRuneBonus = value;
		}
	}

	public float crCurrentRuneBonus
	{
		get
		{
			return this._crCurrentRuneBonus;
		}
		private set
		{
			this._crCurrentRuneBonus = value;
		}
	}

	public float drPostRuneBonus
	{
		get
		{
			return this._drPostRuneBonus;
		}
		private set
		{
			this._drPostRuneBonus = value;
		}
	}

	public float drCurrentRuneBonus
	{
		get
		{
			return this._drCurrentRuneBonus;
		}
		private set
		{
			this._drCurrentRuneBonus = value;
		}
	}

	public float dgrPostRuneBonus
	{
		get
		{
			return this._dgrPostRuneBonus;
		}
		private set
		{
			this._dgrPostRuneBonus = value;
		}
	}

	public float dgrCurrentRuneBonus
	{
		get
		{
			return this._dgrCurrentRuneBonus;
		}
		private set
		{
			this._dgrCurrentRuneBonus = value;
		}
	}

	public float postMasteryRuneBonus
	{
		get
		{
			return this._postMasteryRuneBonus;
		}
		private set
		{
			this._postMasteryRuneBonus = value;
		}
	}

	public float currentMasteryRuneBonus
	{
		get
		{
			return this._currentMasteryRuneBonus;
		}
		private set
		{
			this._currentMasteryRuneBonus = value;
		}
	}

	public InventoryRuneData baseRuneData
	{
		get
		{
			return this._baseRuneData;
		}
		private set
		{
			this._baseRuneData = value;
		}
	}

	public List<InventoryRuneData> materialRunes
	{
		get
		{
			return this._materialRunes;
		}
	}

	/// <summary>
	/// Tags the result with ComposeTypes.RuneGradeUP for the ItemTransformResult base.
	/// </summary>
	public RuneGradeUPResult() : base(ComposeTypes.RuneGradeUP)
	{
	}

	/// <summary>
	/// Zeroes the cost and every bonus pair, drops the base rune reference and empties the
	/// materials, so the object can be reused for the next grade-up.
	/// </summary>
	public override void Clear()
	{
		this.resultType = ResultType.None;
		this.costGold = 0;
		this.hpPostRuneBonus = 0f;
		this.apPostRuneBonus = 0f;
		this.crPostRuneBonus = 0f;
		this.drPostRuneBonus = 0f;
		this.dgrPostRuneBonus = 0f;
		this.postMasteryRuneBonus = 0f;
		this.hpCurrentRuneBonus = 0f;
		this.apCurrentRuneBonus = 0f;
		this.crCurrentRuneBonus = 0f;
		this.drCurrentRuneBonus = 0f;
		this.dgrCurrentRuneBonus = 0f;
		this.currentMasteryRuneBonus = 0f;
		this.baseRuneData = null;
		this.materialRunes.Clear();
	}

	public void SetPostBaseRune(InventoryRuneData RuneData)
	{
		this.hpPostRuneBonus = RuneData.hpRuneBonus;
		this.apPostRuneBonus = RuneData.apRuneBonus;
		this.crPostRuneBonus = RuneData.crRuneBonus;
		this.drPostRuneBonus = RuneData.drRuneBonus;
		this.dgrPostRuneBonus = RuneData.dgrRuneBonus;
		this.postMasteryRuneBonus = RuneData.masteryRuneBonus;
	}

	/// <summary>
	/// baseRuneData keeps a reference and so reflects later changes to that rune, unlike the copied
	/// current bonuses.
	/// </summary>
	public void SetCurrentBaseRune(InventoryRuneData RuneData)
	{
		this.baseRuneData = RuneData;
		this.hpCurrentRuneBonus = RuneData.hpRuneBonus;
		this.apCurrentRuneBonus = RuneData.apRuneBonus;
		this.crCurrentRuneBonus = RuneData.crRuneBonus;
		this.drCurrentRuneBonus = RuneData.drRuneBonus;
		this.dgrCurrentRuneBonus = RuneData.dgrRuneBonus;
		this.currentMasteryRuneBonus = RuneData.masteryRuneBonus;
	}

	/// <summary>
	/// Looks the material up by instance ID when it is added and keeps the returned inventory
	/// object.
	/// </summary>
	public void AddMaterialRune(long instanceID)
	{
		InventoryRuneData item = InventoryRuneManager.instance.GetItem(instanceID);
		this.materialRunes.Add(item);
	}
}
