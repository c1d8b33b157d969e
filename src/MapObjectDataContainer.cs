/*
 * Adapts a map object record to the same three data interfaces as the empty container, so map
 * objects and map items can be read like characters. Only the id, base HP and the life and death
 * skill slots pass through to the record. The combat stats read as zero and ignore writes.
 * Potentials, retention lists, grade and phase multipliers are local state set up by the
 * constructor and field initializers, and every lifecycle hook is empty.
 */
using System.Collections.Generic;

public class MapObjectDataContainer : IBasicDataContainer, IDataContainer, ICharDataContainer
{	
	public MapObjectDataContainer(Character owner, MapObjectData data)
	{
		// Field initializers have already created the five-slot array, so this loop fills it
		// before any potential query can run.
		this.data = data;
		
		for(int i=0; i<5; ++i)
		{
			potentials[i] = new PotentialData();
		}
	}
	
	private MapObjectData data { get; set; }
	
	public int id { get { return data.objectId; } set { data.objectId = value; } }
	public LordType lordBelongType { get { return LordType.None; } set { } }
	/// <summary>
	/// Reports MapObject for every instance, including containers built for map items.
	/// </summary>
	public CharacterType characterType { get{return CharacterType.MapObject;} set{} }
	public JobType jobType { get { return JobType.None; } set { } }
	public int numbering { get ; set;}
	public byte jobLevel { get { return 1; } set { } }
	/// <summary>
	/// Each read logs the call through GameLogObject before returning 1; inside a property getter
	/// GetCurrentMethod names the accessor, so the entry reads like "[FUNCTION Called]
	/// MapObjectDataContainer.get_level() Called!". Writes are dropped.
	/// </summary>
	public int level { get { GameLogObject.Log(StatContainer.statLogObject, string.Format("[FUNCTION Called] {0}.{1}() Called!", GetType().ToString(), System.Reflection.MethodInfo.GetCurrentMethod().Name)); return 1; } set { } }
	
	private byte _grade = 1;
	public byte grade { get{return _grade;} set{ _grade = value;} }
	
	public int rebirthCount { get{return 0;} }
	public CombatType combatType { get { return CombatType.None; } set { } }
	public GrowthType growthType { get { return GrowthType.Normal; } set { } }
	/// <summary>
	/// HP passes through to the record; writes are narrowed to a byte, which in the default
	/// unchecked context keeps only the low eight bits, so 300 is stored as 44 and 256 as 0.
	/// </summary>
	public int baseHp { get { return data.hp; } set { data.hp = (byte)value; } }
	public float hpf { get { return 0.0f; } set { } }
	public int baseMp { get { return 0; } set { } }
	public float mpf { get { return 0.0f; } set { } }
	public float baseRegenMp { get { return 0.0f; } set { } }
	public float mprf { get { return 0.0f; } set { } }
	public int attackPoint { get { return 0; } set { } }
	public float apf { get { return 0.0f; } set { } }
	public float defenceRate { get { return 0.0f; } set { } }
	public float drf { get { return 0.0f; } set { } }
	public float dodgeRate { get { return 0.0f; } set { } }
	public float dgrf { get { return 0.0f; } set { } }
	public float hitRate { get { return 0.0f; } set { } }
	public float hrf { get { return 0.0f; } set { } }
	public float criticalRate { get { return 0.0f; } set { } }
	public float crf { get { return 0.0f; } set { } }
	public float mastery { get { return 0.0f; } set { } }
	public byte movingRange { get { return 0; } set { } }
	public float counterAttackRate { get { return 0.0f; } set { } }
	public float carf { get { return 0.0f; } set { } }
	public float counterAttackDamageRate { get { return 0.0f; } set { } }
	public float cadrf { get { return 0.0f; } set { } }
	public string prefabName { get { return null; } set { } }
	
	public float moveSpeed { get { return 1.0f; } set { } }
	
	public MovingType movingType(int index)
	{
		return MovingType.Land;
	}
	
	/// <summary>
	/// True when Global.IsValidValue accepts the record's deathSkill id; changeSkillId on the death
	/// slot therefore changes this answer.
	/// </summary>
	public bool hasSkillBeforeDie{ get { return Global.IsValidValue(data.deathSkill); } }

	public CoopPlayType coopPlayType { get{return CoopPlayType.None;} set{} }
	public byte coopPlayGrade { get { return 255; } set { } }
	
	#region Potential
	/// <summary>
	/// Returns on the first slot whose type matches, false after checking all five.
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
	/// Adds up every matching slot, e.g. slots of that type holding 1.5 and 2.5 give 4; no match
	/// gives 0.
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
	/// Map objects carry no equipment potentials, so this is false and the value below is 0.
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
	/// Every stat-to-stat conversion amount reads 0 and drops writes.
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
	
	public InventoryCostumeData costume { get { return null; } set { } }
	
	/// <summary>
	/// The retention lists start empty and are handed out as the live instances, so callers can
	/// change them through the properties as well as the Add methods, which check neither null nor
	/// duplicates.
	/// </summary>
	private List<InventoryCostumeData> _retentionCostumes = new List<InventoryCostumeData>();
	public List<InventoryCostumeData> retentionCostumes { get {return _retentionCostumes; } }
	
	private List<InventorySoulGearData> _retentionSoulGear = new List<InventorySoulGearData>();
	public List<InventorySoulGearData> retentionSoulGear { get {return _retentionSoulGear; } }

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
	/// Only the two indices equal to the lifeSkill and deathSkill slot values map to the record;
	/// every other index gives -1, and that -1 is what the owners' five-slot loops then pass to
	/// AddSkill.
	/// </summary>
	public int skillId(int index)
    {
		switch ( index )
		{
			case (int)StateSkillSlot.lifeSkill : return data.lifeSkill;
			case (int)StateSkillSlot.deathSkill : return data.deathSkill; 
		}
		return -1;
    }

    /// <summary>
    /// Writes only the life or death slot on the record; any other index is ignored.
    /// </summary>
    public void changeSkillId(int index, int skillId)
    {
		switch ( index )
		{
			case (int)StateSkillSlot.lifeSkill : data.lifeSkill = skillId; break;
			case (int)StateSkillSlot.deathSkill : data.deathSkill = skillId; break;
		}
    }

    public byte skillLevel(int skillId)
    {
        return 1;
    }
	
	/// <summary>
	/// Equipment and rune lookups return null rather than empty arrays, so callers must test for
	/// null.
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
