/*
 * Presents one creature table row as the data container an Npc needs. Base stats and table fields
 * are read from and written to that row, but most stat-factor setters write only in debug mode.
 * Growth, equipment, rune, costume, soul gear, rebirth and stat-conversion members return fixed
 * zeros, nulls or constants. The lifecycle hooks do nothing.
 */
using System.Collections.Generic;
using System.Reflection;

public class NpcDataContainer : IBasicDataContainer, IDataContainer, ICharDataContainer
{
    private float _hpGradeBonus = 0f;
	private float _mpGradeBonus = 0f;
    private float _apGradeBonus = 0f;
    private float _drGradeBonus = 0f;
    private float _crGradeBonus = 0f;
    private float _dgrGradeBonus = 0f;
    private float _hrGradeBonus = 0f;
    /// <summary>
    /// Level and grade start at 1 and are held here, not on the row.
    /// </summary>
    private int _level = 1;
    private byte _grade = 1;
    /// <summary>
    /// One entry per slot is created in the constructor, so indices 0 to 4 never give null. Any
    /// other index makes GetPotential throw IndexOutOfRangeException.
    /// </summary>
    private PotentialData[] potentials = new PotentialData[5];

    /// <summary>
    /// The phase values start at 1 and live only in this container; setting them never writes to
    /// the row.
    /// </summary>
    private float _phaseAP = 1f;
	private float _phaseDR = 1f;
	private float _phaseDGR = 1f;
	private float _phaseCR = 1f;
	private float _phaseMPRegen = 1f;
	private float _phaseMovePoint = 1f;
	private float _phaseMastery = 1f;
	private float _phaseHR = 1f;
	private float _phaseCAR = 1f;
	private float _phaseCADR = 1f;

	private List< InventoryCostumeData > _retentionCostumes = new List< InventoryCostumeData >();
	private List< InventorySoulGearData > _retentionSoulGear = new List< InventorySoulGearData >();
	
	public NpcDataContainer(Character owner, CreatureData data)
	{
		this.data = data;
		
		for (int i = 0; i < 5; i++)
        {
            potentials[i] = new PotentialData();
        }
    }
	
#region INTERFACE_IMPLEMENTATION
	/// <summary>
	/// The row behind every table-based property; reads and writes go straight through it.
	/// </summary>
	private CreatureData data {get; set;}
	
	public int id
    {
        get { return data.creatureId; }
        set { data.creatureId = value; }
    }

    /// <summary>
    /// Lord type None, character type Npc and job level 1 are fixed; their setters ignore the
    /// value.
    /// </summary>
    public LordType lordBelongType
    {
		get { return LordType.None; }
        set { }
    }
	
	public CharacterType characterType
	{
		get { return CharacterType.Npc; }
		set { /* nothing */ }
	}

    public JobType jobType
    {
        get { return (JobType)data.creatureType; }
        set { data.creatureType = (byte)value; }
    }

    public int numbering { get; set; }

    public byte jobLevel
    {
		get { return (byte)1; }
        set { }
    }
	
	/// <summary>
	/// Every read logs the type and accessor name through reflection, so frequent level reads add
	/// logging and reflection work.
	/// </summary>
	public int level
	{
		get
		{
			GameLogObject.Log(StatContainer.statLogObject, string.Format("[FUNCTION Called] {0}.{1}() Called!", GetType().ToString(), MethodBase.GetCurrentMethod().Name));
			return _level;
		}
		set
		{
			_level = value;
		}
	}
	
	public byte grade
    {
        get { return _grade; }
        set { _grade = value; }
    }

    public int rebirthCount
    {
        get { return 0; }
    }

    public CombatType combatType
    {
        get { return (CombatType)data.combatType; }
        set {data.combatType = (byte)value;}
    }

    public GrowthType growthType
    {
        get { return (GrowthType)data.levelType; }
        set { data.levelType = (byte)value; }
    }

    public int baseHp
    {
        get { return data.baseHp; }
        set { data.baseHp = value; }
    }

    public float hpf
    {
		get { return data.hpf; }
		set { if(GameApp.instance.isDebugMode) data.hpf = (byte)value;}
    }

    public int baseMp
    {
        get { return data.baseMp; }
        set { data.baseMp = value; }
    }

    public float mpf
    {
		get { return data.mpf; }
		// Like the other stat factors and base rates below, mpf changes only in debug mode;
		// otherwise the assignment is dropped.
		set { if(GameApp.instance.isDebugMode) data.mpf = value;}
    }

    public float baseRegenMp
    {
        get { return data.baseMpRegen; }
        set {data.baseMpRegen = value;}
    }

    /// <summary>
    /// mprf, mastery and moveSpeed ignore assignments in every mode, and moveSpeed always reads 1.
    /// </summary>
    public float mprf
    {
        get { return data.mprf; }
        set { /* nothing */ }
    }

    public int attackPoint
    {
        get { return data.baseAttackPoint; }
        set { data.baseAttackPoint = value;}
    }

    public float apf
    {
        get { return data.apf; }
        set { if(GameApp.instance.isDebugMode) data.apf = (byte)value; }
    }

    public float defenceRate
    {
        get { return data.baseDr; }
		set { if(GameApp.instance.isDebugMode) data.baseDr = value; }
    }

    public float drf
    {
        get { return data.drf; }
        set { if(GameApp.instance.isDebugMode) data.drf = value; }
    }

    public float dodgeRate
    {
        get { return data.baseDgr; }
        set { if(GameApp.instance.isDebugMode) data.baseDgr = value; }
    }

    public float dgrf
    {
        get { return data.dgrf; }
        set { if(GameApp.instance.isDebugMode) data.dgrf = value; }
    }

    public float hitRate
    {
        get { return data.baseHr; }
        set { if(GameApp.instance.isDebugMode) data.baseHr = value; }
    }

    public float hrf
    {
        get { return data.hrf; }
        set { if(GameApp.instance.isDebugMode) data.hrf = value; }
    }

    public float criticalRate
    {
        get { return data.baseCr; }
        set { if(GameApp.instance.isDebugMode) data.baseCr = value; }
    }

    public float crf
    {
        get { return data.crf; }
        set
        {
			if(GameApp.instance.isDebugMode) data.crf = value;
        }
    }

    public float mastery
    {
        get { return data.mastery; }
        set { /* nothing */ }
    }

    public byte movingRange
    {
        get { return data.movePoint; }
        set { data.movePoint = value; }
    }

    public float counterAttackRate
    {
        get { return data.baseCar; }
        set { if(GameApp.instance.isDebugMode) data.baseCar = value; }
    }

    public float carf
    {
        get { return data.carf; }
        set { if(GameApp.instance.isDebugMode) data.carf = value; }
    }

    public float counterAttackDamageRate
    {
        get { return data.baseCadr; }
        set { if(GameApp.instance.isDebugMode) data.baseCadr = value; }
    }

    public float cadrf
    {
        get { return data.cadrf; }
        set { if(GameApp.instance.isDebugMode) data.cadrf = value; }
    }

    public string prefabName
    {
        // The getter turns the stored field into a prefab name through GameRule, but the setter
        // stores the given string as is. A value read back can therefore differ from the one set.
        get { return GameRule.GetCreaturePrefab(data.graphicPrefeb); }
        set { data.graphicPrefeb = value; }
    }

    public bool hasSkillBeforeDie
    {
        get { return false; }
    }

    public CoopPlayType coopPlayType
    {
        get { return (CoopPlayType)data.coopertaion; }
        set {  data.coopertaion = (byte) value; }
    }
	 
    public byte coopPlayGrade
    {
        get { return data.cooperationGrade; }
        set { data.cooperationGrade = (byte) value;}
    }

    public float moveSpeed
    {
        get { return 1f; }
        set { /* nothing */ }
    }

    /// <summary>
    /// Indices 0 to 2 map to the row's three move types; any other index yields Land.
    /// </summary>
    public MovingType movingType(int index)
    {
        switch (index)
        {
            case 0 : return (MovingType)data.moveType0;
            case 1 : return (MovingType)data.moveType1;
            case 2 : return (MovingType)data.moveType2;
        }
        return MovingType.Land;
    }

    /// <summary>
    /// True if any of the five slots has the given type.
    /// </summary>
    public bool HasPotential( PotentialType type )
    {
        for ( int i = 0; i < 5; i++ )
        {
            if ( potentials[ i ].type == type ) 
            {
                return true;
            }
        }
        return false;
    }

    public PotentialData GetPotential( int index )
    {
        return potentials[ index ];
    }

	/// <summary>
	/// Adds the values of every slot with the type. Two matching slots worth 0.1 and 0.2 give 0.3,
	/// and no match gives 0.
	/// </summary>
	public float GetPotentialValue( PotentialType type )
	{
		float value = 0.0f;
		for ( int i = 0; i < 5; i++ )
		{
			if ( potentials[ i ].type == type ) 
			{
				value += potentials[ i ].value;
			}
		}
		
		return value;
	}
	
	/// <summary>
	/// NPCs carry no equipment, so equipment potentials are reported absent and worth 0.
	/// </summary>
	public bool HasEquipmentPotential( PotentialType type )
    {
        return false;
    }

	public float GetEquipmentPotentialValue( PotentialType type )
	{
		return 0f;
	}

    /// <summary>
    /// This and the other stat conversions below all read zero and ignore assignments.
    /// </summary>
    public int mpConstUpFromHP
    {
        get { return 0; }
        set {}
    }

	public float apConstUpFromHP
    {
        get { return 0f; }
        set {}
    }

	// MP to HP
    public int hpConstUpFromMP
    {
        get
        {
            return 0;
        }
        set {}
    }

	public float apConstUpFromMP
    {
        get { return 0f; }
        set {}
    }

	// DR to CR
    public float crConstUpFromDR
    {
        get
        {
            return 0f;
        }
        set {}
    }

	public float dgrConstUpFromDR
    {
        get
        {
            return 0f;
        }
        set {}
    }
	
	// CR to HR
    public float hrConstUpFromCR
    {
        get
        {
            return 0f;
        }
        set {}
    }

	// HR to CAR
    public float carConstUpFromHR
    {
        get { return 0f; }
        set {}
    }

	public float cadrConstUpFromCAR
    {
        get { return 0f; }
        set {}
    }

	public float hpGradeBonus
	{
		get { return 0f; }
        set { _hpGradeBonus = value; }
	}
	

	public float mpGradeBonus
    {
        get { return 0f; }
        set { _mpGradeBonus = value; }
    }

	public float apGradeBonus
    {
        get { return 0f; }
        set { _apGradeBonus = value; }
    }

    public float drGradeBonus
    {
        get { return 0f; }
        set { _drGradeBonus = value; }
    }

    public float crGradeBonus
    {
        get { return 0f; }
        set { _crGradeBonus = value; }
    }

    public float dgrGradeBonus
    {
        get { return 0f; }
        set { _dgrGradeBonus = value; }
    }

    public float hrGradeBonus
    {
        get { return 0f; }
        set { _hrGradeBonus = value; }
    }

    public float phaseAP
    {
        get { return _phaseAP; }
        set { _phaseAP = value; }
    }

    public float phaseDR
    {
        get { return _phaseDR; }
        set { _phaseDR = value; }
    }

    public float phaseDGR
    {
        get { return _phaseDGR; }
        set { _phaseDGR = value; }
    }

    public float phaseCR
    {
        get { return _phaseCR; }
        set { _phaseCR = value; }
    }

    public float phaseMPRegen
    {
        get { return _phaseMPRegen; }
        set { _phaseMPRegen = value; }
    }

    public float phaseMovePoint
    {
        get { return _phaseMovePoint; }
        set { _phaseMovePoint = value; }
    }

    public float phaseMastery
    {
        get { return _phaseMastery; }
        set { _phaseMastery = value; }
    }
    
    public float phaseHR
    {
        get { return _phaseHR; }
        set { _phaseHR = value; }
    }

    public float phaseCAR
    {
        get { return _phaseCAR; }
        set { _phaseCAR = value; }
    }

    public float phaseCADR
    {
        get { return _phaseCADR; }
        set { _phaseCADR = value; }
    }
	
	/// <summary>
	/// Reports no costume and drops assignments; the retention lists below still accept additions.
	/// </summary>
	public InventoryCostumeData costume
	{
		get {return null;}
		set {}
	}
	
	public List< InventoryCostumeData > retentionCostumes
	{
		get { return _retentionCostumes; }
	}
	
	public List< InventorySoulGearData > retentionSoulGear
	{
		get {return _retentionSoulGear;}
	}
	
	/// <summary>
	/// Appends without checking for duplicates or null; AddRetentionCostumes does the same.
	/// </summary>
	public void AddRetentionSoulGear( InventorySoulGearData invenSoulGear )
	{
		_retentionSoulGear.Add( invenSoulGear );
	}
	
	public InventorySoulGearData GetActiveSoulGear(SoulGearParts soulGearParts)
	{
		return null;
	}

    /// <summary>
    /// Indices 0 to 4 map to the row's five skill fields, and any other index gives -1. Npc.Init
    /// reads exactly these five slots.
    /// </summary>
    public int skillId(int index)
    {
        switch (index)
        {
            case 0 : return data.skill0;
            case 1 : return data.skill1;
            case 2 : return data.skill2;
            case 3 : return data.skill3;
            case 4 : return data.skill4;
        }
        return -1;
    }
    /// <summary>
    /// Writes into the row, so a later skillId call for that slot returns the new id. Indices
    /// outside 0 to 4 are ignored.
    /// </summary>
    public void changeSkillId( int index, int skillId )
    {
        switch ( index )
        {
            case 0 : data.skill0 = skillId; break;
            case 1 : data.skill1 = skillId; break;
            case 2 : data.skill2 = skillId; break;
            case 3 : data.skill3 = skillId; break;
            case 4 : data.skill4 = skillId; break;
        }
    }
    /// <summary>
    /// Every skill counts as level 1, whatever its id.
    /// </summary>
    public byte skillLevel(int skillId)
    {
        return (byte)1;
    }

    /// <summary>
    /// Equipment and rune lookups give null for any index, and the "all" variants return null
    /// rather than an empty array.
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
	#endregion

	public void AddRetentionCostumes( InventoryCostumeData invenCostume )
	{
		_retentionCostumes.Add( invenCostume );
	}
	
#region IBasicDataContainer_IMPLEMENTATION
	/// <summary>
	/// Game, camp and turn events change nothing in this container.
	/// </summary>
	public void StartGame() { }
	public void GameOver() { }
	public void StartCampTurn() { }
	public void EndCampTurn() { }
	public void StartTurn() { }
	public void ClearTurn() { }
	public void EndTurn() { }
	public void StartSystemTurn(){}
	public void Update( ){}
	public void ResumeGame(){}
#endregion
}
