/*
 * Supplies a placeholder character data set that satisfies the basic, character and lifecycle data
 * interfaces without any backing record. Many getters return fixed values (job level one, no
 * skills, no equipment, runes or costume) no matter what is written. The stat fields, grade and
 * phase multipliers are plain stored values. Five potential slots are created up front so the
 * potential queries can scan them without a null check. The two retention lists grow only by
 * appending, and every lifecycle hook is empty, so the container can be called in any game phase
 * without effect.
 */
using System.Collections.Generic;

public class EmptyDataContainer : IBasicDataContainer, IDataContainer, ICharDataContainer
{
	/// <summary>
	/// Field initializers run before this body, so the five-slot potentials array declared further
	/// down already exists here; filling every slot keeps the potential queries below from meeting
	/// an empty entry.
	/// </summary>
	public EmptyDataContainer()
	{
		for(int i=0; i<5; i++)
		{
			potentials[i] = new PotentialData();
		}
	}
	
	#region IBasicDataContainer 
	
	public int id { get; set; }
	public LordType lordBelongType { get { return LordType.None; } set { } }
	public CharacterType characterType { get { return CharacterType.None; } set { } }
	public JobType jobType { get; set; }
	public int numbering { get; set; }
	public byte jobLevel { get { return 1; } set { } }
	public int level { get; set; }
	
	/// <summary>
	/// Grade starts at 1 and, unlike the fixed fields above, keeps whatever is assigned.
	/// </summary>
	private byte _grade = 1;
	public byte grade { get{return _grade;} set{ _grade = value;} }
	
	public int rebirthCount { get{return 0;} }
	public CombatType combatType { get; set; }
	public GrowthType growthType { get; set; }
	public int baseHp { get; set; }
	public float hpf { get; set; }
	public int baseMp { get; set; }
	public float mpf { get; set; } 
	public float baseRegenMp { get; set; } 
	public float mprf { get; set; } 
	public int attackPoint { get; set; } 
	public float apf { get; set; } 
	public float defenceRate { get; set; } 
	public float drf { get; set; } 
	public float dodgeRate { get; set; } 
	public float dgrf { get; set; } 
	public float hitRate { get; set; } 
	public float hrf { get; set; } 
	public float criticalRate { get; set; } 
	public float crf { get; set; } 
    public float mastery { get; set; }
	public byte movingRange { get; set; }
	public float counterAttackRate { get; set; }
	public float carf { get; set; }
	public float counterAttackDamageRate { get; set; }
	public float cadrf { get; set; }
	
	/// <summary>
	/// Every index yields Land; the index is not range-checked.
	/// </summary>
	public MovingType movingType(int index)
	{
		return MovingType.Land;
	}
	
	public string prefabName { get; set; }
	
    /// <summary>
    /// Reports -1 for every slot, so this container offers no skill ids; changeSkillId below drops
    /// writes to match.
    /// </summary>
    public int skillId(int index)
    {
        return -1;
    }

    public void changeSkillId(int index, int skillId)
    {
       
    }

    public byte skillLevel(int skillId)
    {
        return 1;
    }

	public CoopPlayType coopPlayType { get{return CoopPlayType.None;} set{} }
	public byte coopPlayGrade { get { return 0xff; } set { } }
	
	public float moveSpeed { get { return 1.0f;} set {} }
	public bool hasSkillBeforeDie { get { return false; } }
	
	/// <summary>
	/// Stops at the first slot whose type matches; returns false only after checking all five.
	/// </summary>
	public bool HasPotential(PotentialType type)
	{
		for(int i=0; i<5; i++)
		{
			if(potentials[i].type == type)
				return true;
		}
		return false;
	}
	
	/// <summary>
	/// An index outside 0 to 4 throws IndexOutOfRangeException.
	/// </summary>
	public PotentialData GetPotential(int index)
	{
		return potentials[index];
	}
	
	/// <summary>
	/// Sums every slot of the requested type rather than taking the first, e.g. two matching slots
	/// holding 3 and 2 give 5; no match gives 0.
	/// </summary>
	public float GetPotentialValue(PotentialType type)
	{
		float value = 0;
		for(int i=0; i<5; i++)
		{
			if(potentials[i].type == type)
				value += potentials[i].value;
		}
		return value;
	}
	
	/// <summary>
	/// Equipment potentials are not modelled here: this is always false, and the value query below
	/// is always 0.
	/// </summary>
	public bool HasEquipmentPotential(PotentialType type)
	{
		return false;	
	}
	
	public float GetEquipmentPotentialValue(PotentialType type)
	{
		return 0;	
	}
	
	#endregion
	
	#region ICharDataContainer
	
	/// <summary>
	/// The stat-to-stat conversion amounts all read 0 and ignore writes.
	/// </summary>
	public int mpConstUpFromHP { get { return 0; } set { } }
	public float apConstUpFromHP { get { return 0; } set { } }
	public int hpConstUpFromMP { get { return 0; } set { } }
	public float apConstUpFromMP { get { return 0; } set { } }
	public float crConstUpFromDR { get { return 0; } set { } }
	public float dgrConstUpFromDR { get { return 0; } set { } }
	public float hrConstUpFromCR { get { return 0; } set { } }
	public float carConstUpFromHR { get { return 0; } set { } }
	public float cadrConstUpFromCAR { get { return 0; } set { } }
	
	private float _hpGradeBonus;
	public float hpGradeBonus { get { return 0.0f; } set { _hpGradeBonus = value; } }
	
	private float _mpGradeBonus;
	public float mpGradeBonus { get { return 0.0f; } set { _mpGradeBonus = value; } }
	
	private float _apGradeBonus;
	public float apGradeBonus { get { return 0.0f; } set { _apGradeBonus = value; } }
	
	private float _drGradeBonus;
	public float drGradeBonus { get { return 0.0f; } set { _drGradeBonus = value; } }
	
	private float _crGradeBonus;
	public float crGradeBonus { get { return 0.0f; } set { _crGradeBonus = value; } }
	
	private float _dgrGradeBonus;
	public float dgrGradeBonus { get { return 0.0f; } set { _dgrGradeBonus = value; } }

	private float _hrGradeBonus;
	public float hrGradeBonus { get { return 0.0f; } set { _hrGradeBonus = value; } }
	
	/// <summary>
	/// Each phase multiplier starts at 1.0 and returns the last value assigned.
	/// </summary>
	private float _phaseAP = 1.0f;
	public float phaseAP { get { return _phaseAP; } set { _phaseAP = value; } }

	private float _phaseDR = 1.0f;
	public float phaseDR { get { return _phaseDR; } set { _phaseDR = value; } }

	private float _phaseDGR = 1.0f;
	public float phaseDGR { get { return _phaseDGR; } set { _phaseDGR = value; } }

	private float _phaseCR = 1.0f;
	public float phaseCR { get { return _phaseCR; } set { _phaseCR = value; } }

	private float _phaseMPRegen = 1.0f;
	public float phaseMPRegen { get { return _phaseMPRegen; } set { _phaseMPRegen = value; } }

	private float _phaseMovePoint = 1.0f;
	public float phaseMovePoint { get { return _phaseMovePoint; } set { _phaseMovePoint = value; } }
	
	private float _phaseMastery = 1.0f;
	public float phaseMastery { get { return _phaseMastery; } set { _phaseMastery = value; } }
	
	private float _phaseHR = 1.0f;
	public float phaseHR { get { return _phaseHR; } set { _phaseHR = value; } }

	private float _phaseCAR = 1.0f;
	public float phaseCAR { get { return _phaseCAR; } set { _phaseCAR = value; } }	
	
	private float _phaseCADR = 1.0f;
	public float phaseCADR { get { return _phaseCADR; } set { _phaseCADR = value; } }	
	
	/// <summary>
	/// No costume is ever worn: reads give null and writes are dropped.
	/// </summary>
	public InventoryCostumeData costume { get { return null; } set { } }
	
	/// <summary>
	/// Starts empty and is handed out as the live list, so callers can change it through the
	/// property as well as through AddRetentionCostumes.
	/// </summary>
	private List<InventoryCostumeData> _retentionCostumes = new List<InventoryCostumeData>();
	public List<InventoryCostumeData> retentionCostumes { get {return _retentionCostumes; } }
	
	private List<InventorySoulGearData> _retentionSoulGear = new List<InventorySoulGearData>();
	public List<InventorySoulGearData> retentionSoulGear { get {return _retentionSoulGear; } }

	/// <summary>
	/// Appends with no null or duplicate check, so the same gear can appear twice.
	/// </summary>
	public void AddRetentionSoulGear(InventorySoulGearData invenSoulGear)
	{
		_retentionSoulGear.Add( invenSoulGear );
	}

	public InventorySoulGearData GetActiveSoulGear(SoulGearParts soulGearParts)
	{
		return null;
	}
	
	private PotentialData[] potentials = new PotentialData[5];
	
	/// <summary>
	/// Equipment and rune lookups return null, not an empty array, so callers must test for null
	/// before indexing or looping.
	/// </summary>
	public InventoryEquipmentData GetEquipment(int index)
	{
		return null;
	}
	
	public InventoryEquipmentData[] GetAllEquipment()
	{
		return null;
	}
	
	public InventoryRuneData GetRune(int index)
	{
		return null;	
	}
	
	public InventoryRuneData[] GetAllRune()
	{
		return null;	
	}
	
	public void AddRetentionCostumes(InventoryCostumeData invenCostume)
	{
		_retentionCostumes.Add(invenCostume);
	}
	#endregion
	#region IDataContainer
	
	/// <summary>
	/// Every lifecycle hook in this region is a no-op.
	/// </summary>
	public void StartGame()
	{
	}
	
	public void GameOver()
	{
	}
	
	public void StartCampTurn()
	{
	}
	
	public void EndCampTurn()
	{
	}
	
	public void StartTurn()
	{
	}
	
	public void ClearTurn()
	{
	}
	
	public void EndTurn()
	{
	}
	
	public void StartSystemTurn()
	{
	}
	
	public void Update()
	{
	}

	public void ResumeGame()
	{
	}

    #endregion
}
