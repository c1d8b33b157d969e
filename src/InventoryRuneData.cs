/*
 * Holds one rune as the client sees it. CopyData turns a server RuneInfo record into a RuneTable
 * reference, nine flat base-stat bonuses, enchant and lock state, and four potential slots paired
 * slot by slot with RuneOption rows. The string helpers read those fields back for display: they
 * walk the nine stats by index through GetValueAtIndex and the four potentials through
 * GetSecretString or the string table. The nine ConstUp fields stay at zero until
 * UpdateDynamicPotentialData is called with the wearing creature. GetPotentialValue instead looks
 * the wearer up itself through creatureInstanceID.
 */
using UnityEngine;

public class InventoryRuneData : InventoryDataBase
{
	/// <summary>
	/// Server-side rune id. Only the RuneInfo constructor sets it, so a rune built with the
	/// parameterless constructor keeps 0.
	/// </summary>
	private long _instanceId = 0; //rune_idx
	public long instanceId{get{return _instanceId;}}
	/// <summary>
	/// dataId and iconName dereference data directly and throw NullReferenceException when no
	/// RuneTable row was found; only name returns an empty string in that case.
	/// </summary>
	public int dataId{get{return data.runeId;}}
	public string iconName{get{return data.runeImage;}}
	public string name{get{if(this.data==null) return string.Empty; return data.runeName;}}
	private	string _name;
//--- sv ---
	public long creatureInstanceID; //crs_idx //용병에 장착하면 값이 있고 아니면 없음.

	/// <summary>
	/// Assigned by CreateData. It becomes null when the code has no table row, and CopyData then
	/// stops before touching any other field, so those fields keep their earlier values.
	/// </summary>
	public	RuneTable		data; //runeCode

	/// <summary>
	/// GetValueAtIndex maps these nine bonuses to indices 0 through 8 in this declared order. The
	/// display helpers treat a value of 0 or less as an absent stat.
	/// </summary>
	public float	hpRuneBonus;
	public float	apRuneBonus;
	public float	masteryRuneBonus;
	public float	crRuneBonus;
	public float	drRuneBonus;
	public float	dgrRuneBonus;
	public float	hrRuneBonus;
	public float	carRuneBonus;
	public float	cadrRuneBonus;

	public	int		maxEnchantCount;	//ench_max_cnt
	/// <summary>
	/// Compared with 15 by isGradeUP, IsEnchantWithTrasncedMax and IsTranscend: below 15 can still
	/// grade up, exactly 15 is the cap, and above 15 counts as transcended.
	/// </summary>
	public	int		enchantCount;	//ench_cnt
	
	public	int		unSetCount;	//belg_cnt;
	/// <summary>
	/// Written by CopyData from is_lock &gt; 0 and by the write-only isDisAssemblyLock property,
	/// and read back only through IsDisAssemblyLock().
	/// </summary>
	private bool _isDisAssemblyLock = false;// is_lock

	public RuneCategory			EquipPosition;

//--------
	//Static
	public PotentialData[] potentials = new PotentialData[4]; //Max 4개.

	/// <summary>
	/// Computed from the wearing creature's original stats by UpdateDynamicPotentialData; zero
	/// until it runs.
	/// </summary>
	public int mpConstUpFromHP; 	//체력n % 증가
	public float apConstUpFromHP; 	//체력n % 증가
	public int hpConstUpFromMP;		//마력n % 증가
	public float apConstUpFromMP;	//마력n % 증가
	public float crConstUpFromDR;	//생존 n % 증가
	public float dgrConstUpFromDR;	//생존 n % 증가
	public float hrConstUpFromCR;	//치명 n % 증가
	public float carConstUpFromHR;	//명중 n % 증가
	public float cadrConstUpFromCAR;//회피 n % 증가
	/// <summary>
	/// RuneOption row behind each potential slot. It is null when the slot is empty, holds only a
	/// grade, or its option id had no row.
	/// </summary>
	private RuneOption[] _randOptionTable = new RuneOption[4];
	public bool isImpossible = false;
	public InventoryRuneData()
	{
		for(int i = 0; i < 4; ++i)
		{
			this.potentials[i] = new PotentialData();
		}
		isImpossible = false;
	}

	public InventoryRuneData(RuneInfo Rune)
	{
		this._instanceId = Rune.rune_idx;
		
		this.isImpossible = false;
		// The slots must exist before CopyData runs, because CopyData calls Init on each one.
		for(int i = 0; i < 4; ++i)
		{
			this.potentials[i] = new PotentialData();
		}

		CopyData(Rune);	
	}

	/// <summary>
	/// Identity is the server instance id only, so two copies of the same rune compare equal even
	/// when their other fields differ.
	/// </summary>
	public bool isEqual(InventoryDataBase item)
	{
		return instanceId == item.instanceId;
	}

	public bool isDisAssemblyLock
	{
		set {this._isDisAssemblyLock = value;}
	}

//--- Update ---
	public PotentialData GetPotential(PotentialType type)
	{
		// Returns the first slot whose type matches, or null. If two slots share a type, only the
		// earlier one is seen, so UpdateDynamicPotentialData applies at most one slot per type.
		for(int i=0;i<4;++i)
		{
			if(Object.Equals(this.potentials[i].type,type))
				return this.potentials[i];
		}
		return null;
	}
	public PotentialData GetPotential(int index)
	{
		// No range check: an index outside 0 to 3 throws IndexOutOfRangeException.
		return this.potentials[index];
	}
	
	public RuneOption GetRandOptionTable(int index)
	{
		return this._randOptionTable[index];
	}

	/// <summary>
	/// Unlike GetPotential, this sums every slot of the type and skips slots without a RuneOption
	/// row. A row with conditionId above 0 counts only while the rune is worn by a creature whose
	/// id equals that conditionId. Example: two slots of the type worth 0.1 and 0.05, the second
	/// conditioned on creature 7, worn by creature 3, give 0.1.
	/// </summary>
	public float GetPotentialValue(PotentialType type)		//잠재능력 수치 반환
	{
		float value = 0.0f;
		for(int i=0;i<4;++i)
		{
			if(Object.Equals(this.potentials[i].type, type) == false ) continue;
			if(Object.Equals(this._randOptionTable[i],null))continue;
			if(this._randOptionTable[i].conditionId > 0)
			{
				InventoryCreatureData refCreature = InventoryCreatureManager.instance.GetItem(this.creatureInstanceID);
				if(refCreature == null || refCreature.id != this._randOptionTable[i].conditionId) continue;
			}
			value += this.potentials[i].value;
		}
		return value;
	}
//--------
	public string GetStatStringAtIndex(int index)				//String 값을 만든다.
	{
		// Indices 0 to 8 are the nine base stats. A larger index, or a stat worth 0 or less,
		// yields an empty string; a negative index hits GetValueAtIndex's default 0 and is also
		// empty.
		if(index >= 9 ) return string.Empty;
		
		float valueAmount = GetValueAtIndex(index);
		if(valueAmount <= 0) return string.Empty;
		
		string statString = string.Format("{0} : {1}", StringTableManager.GetEquipStatName(index), DataFunc.ConvertEquipStatToString(index, valueAmount));	//String 값을 만든다.
		return statString;
	}
	
	public string GetRuneBaseStatOfIndex(int Index)				//String 값을 만든다.
	{
		// Index counts only stats with a positive value. With just AP (1) and CR (3) set, Index 0
		// returns the AP line, Index 1 the CR line, and Index 2 an empty string.
		int currentIndex = 0;
		for(int i = 0 ; i < 9 ; ++i)
		{
			float valueAmount = GetValueAtIndex(i);
			if(valueAmount > 0)
			{
				if(currentIndex == Index)
					return GetStatStringAtIndex(i);
				currentIndex++;
			}
		}
		return string.Empty;
	}
	
	public string GetStatStringAtIndex(RuneBaseStat statData, int index)		//String 값을 만든다.
	{
		// Same format as the other overload, but the values come from the given RuneBaseStat
		// rather than this rune's fields.
		if(index >= 9 ) return string.Empty;
		
		float valueAmount = statData.GetValueAtIndex(index);
		if(valueAmount <= 0) return string.Empty;
		
		string statString = string.Format("{0} : {1}", StringTableManager.GetEquipStatName(index), DataFunc.ConvertEquipStatToString(index, valueAmount));//String 값을 만든다.
		return statString;
	}
	
	public string GetPotentialStringAtIndex(int index)		//String 값을 만든다.
	{
		// Index 4 or more is rejected. A slot of type None is shown as a hidden line, and picking
		// its text needs the previous slot, which is null for slot 0.
		if(index >= 4 ) return string.Empty;								//잘못된 수치.
		if(this.potentials[index].type == PotentialType.None )						//잠겨 있다.
		{
			PotentialData prePotentialData = null;
			if(index > 0)
				prePotentialData = this.potentials[index-1];
			return GetSecretString(this.potentials[index], prePotentialData, index);		//String 값을 만든다.
		}
		
		return StringTableManager.GetPotentialString(this.potentials[index]);			//String 값을 만든다.
	}

	/// <summary>
	/// A grade above Legend is treated as 0. Grade 0 gives the Normal-colour secret text for this
	/// order. Otherwise a previous slot of type None gives a literal ?? in the grade colour, and
	/// anything else gives the secret text in the grade colour. Every result ends with [FFFFFF] to
	/// reset the colour.
	/// </summary>
	public string GetSecretString(PotentialData potentialData, PotentialData PrevpotentialData, int PotentialOrder)
	{
		int grade = potentialData.grade;
		if(grade > (int)PotentialGrade.Legend)
			grade = 0;
		
        //지금 빈 슬롯은 첫 슬롯일 수 없고, 첫 슬롯이 확정옵션이냐, 비확정 옵션이냐에 따라서 다르다
        //확정슬롯은 type이 none으로 들어올 수 없고, 랜덤슬롯은 type이 none으로 들어올 수 있다
        //이전슬롯의 정보를 알아야하는게 참으로 난감하다
        //확정옵션, 비확정 옵션 이므로 앞슬롯이 ?면 얼토당토 없는 문구가 들어간다

		if(grade == 0) //currently no Potential is allocated. need to Secret
			return string.Format("[{0}]{1}{2}", DataFunc.ConvertColorToHex(ResourceManager.GetPotentialGradeColor((int)PotentialGrade.Normal)), StringTableManager.GetSecretPotentialString(PotentialOrder),"[FFFFFF]");
		// Slot 0 passes null here, so it never gets the ?? form.
		if(PrevpotentialData != null && PrevpotentialData.type == PotentialType.None)// ? ?
			return string.Format("[{0}]{1}{2}", DataFunc.ConvertColorToHex(ResourceManager.GetPotentialGradeColor(grade)), "??","[FFFFFF]");
		
		return string.Format("[{0}]{1}{2}", DataFunc.ConvertColorToHex(ResourceManager.GetPotentialGradeColor(grade)), StringTableManager.GetSecretPotentialString(PotentialOrder),"[FFFFFF]");
	}
//--- Methods
	protected bool CreateData(string dataCode, int id)
	{
		this.data = RuneTableManager.GetData(id);
		
		// When the table has no row for id, data is left null and false is returned.
		if(this.data == null)
		{
			string errString = string.Format("Not exist RuneTable({0}) of Rune_idx : ({1})",dataCode, this._instanceId.ToString());
			return false;
		}
		return true;
	}
	
	public void CopyData(RuneInfo info)		//Copy Data
	{
		//테이블 참조
		int refCode = DataFunc.ConvertHexU32(info.rune_code);
		// The string rune_code is converted to the int table id by DataFunc.ConvertHexU32. When no
		// row matches, every other field keeps its previous value.
		if(!CreateData(info.rune_code, refCode)) return;
		
		
		RuneBaseStat refBaseStat = new RuneBaseStat();
		// Base stats are rebuilt from the table row and the server's enchant count, so a new
		// enchant count changes the nine bonuses copied below.
		refBaseStat.BuildBaseStat(this.data, info.enchant_cnt);		// 기본 옵션을 갱신해준다.
		
		this.creatureInstanceID	= info.crs_idx;
		this.hpRuneBonus		= refBaseStat.hpRuneBonus;
		this.apRuneBonus		= refBaseStat.apRuneBonus;
		this.masteryRuneBonus	= refBaseStat.masteryRuneBonus;
		this.crRuneBonus		= refBaseStat.crRuneBonus;
		this.drRuneBonus		= refBaseStat.drRuneBonus;
		this.dgrRuneBonus		= refBaseStat.dgrRuneBonus;
		this.hrRuneBonus		= refBaseStat.hrRuneBonus;
		this.carRuneBonus		= refBaseStat.carRuneBonus;
		this.cadrRuneBonus		= refBaseStat.cadrRuneBonus;
		
		this.maxEnchantCount	= info.max_enchant_cnt;
		this.enchantCount	= info.enchant_cnt;
		
		this.unSetCount = info.belong_count;
		this._isDisAssemblyLock	= info.is_lock > 0 ? true : false;

		// When options is null, the slots and option rows keep whatever an earlier CopyData set;
		// otherwise all four are reset before the list is read.
		if(!Object.Equals(info.options,null))
		{
			//잠재능력.
			for(int i = 0 ; i < 4 ; ++i)
			{
				this.potentials[i].Init();
				this._randOptionTable[i] = null;
			}
			
			// An entry's position in options is its slot number. Entries beyond the fourth are
			// skipped, and a null entry leaves its slot in the reset state.
			int potentialIdx = -1;
			foreach(string option in info.options)
			{
				potentialIdx++;
				if( potentialIdx >= 4 )
				{
					string errString = string.Format("Invalid random option index({0}) of Rune_idx : ({1})", potentialIdx.ToString(), this.instanceId.ToString());
					
					continue;
				}
				if(option == null) continue;	//잠금 기능활성화가 되어있지 않다.

				// A one-character entry is a bare grade for a slot not yet filled. For example,
				// "3" sets grade 3 while the type stays None, which GetPotentialStringAtIndex then
				// shows as hidden. Longer entries are RuneOption ids.
				if(option.Length == 1)  	//최대 9의 인덱스이므로 1자리수.	//비어 있다. 그래서 등급이 들어온다.
				{
					this.potentials[potentialIdx].grade = System.Convert.ToInt32(option);
				}
				else//채워져 있다.
				{
					// int.Parse throws FormatException on a non-numeric entry. An id with no row
					// is logged and its slot stays reset.
					RuneOption _table = RuneOptionManager.GetData(int.Parse(option));
					if(Object.Equals(_table, null))
					{
						Debug.LogError("Not exist randOptionTable of : " + option + " of Rune_idx : " + this.instanceId);
						continue;
					}
					
					// Each filled slot gets a fresh instanceID, which isOptionChange later tests.
					// number is 1-based, so slot 0 gets number 1.
					this.potentials[potentialIdx].instanceID = GameRule.instance.GenerateInstanceID();
					this.potentials[potentialIdx].number = potentialIdx + 1;//1부터.
					this.potentials[potentialIdx].type = (PotentialType)_table.runeoptiontype;
					this.potentials[potentialIdx].statDisplayType = (StatDisplayType)_table.valueType;
					this.potentials[potentialIdx].grade = (int)_table.quality;
					this.potentials[potentialIdx].value = _table.randoptionlpower;
					this.potentials[potentialIdx].dataID = _table.runeoptionId;					
					this._randOptionTable[potentialIdx] = _table;
				}		 
			}
		}
	}
	
	public void InitDynamicPotentialData()
	{
		this.mpConstUpFromHP = 0; 	//체력n % 증가
		this.apConstUpFromHP = 0f; 	//체력n % 증가
		this.hpConstUpFromMP = 0;	//마력n % 증가
		this.apConstUpFromMP = 0f;	//마력n % 증가
		this.crConstUpFromDR = 0f;	//생존 n % 증가
		this.dgrConstUpFromDR = 0f;	//생존 n % 증가
		this.hrConstUpFromCR = 0f;	//치명 n % 증가
		this.carConstUpFromHR = 0f;	//명중 n % 증가
		this.cadrConstUpFromCAR = 0f;//회피 n % 증가
	}
	
	public void UpdateItem(RuneInfo RuneInfo)	//카드 정보 갱신
	{
		CopyData(RuneInfo);
	}


	/// <summary>
	/// Each value is the creature's original stat times the matching slot's value. The two integer
	/// fields are floored; for example, originalMaxHP 5000 with value 0.02 gives mpConstUpFromHP
	/// 100.
	/// </summary>
	public void UpdateDynamicPotentialData(InventoryCreatureData InventoryCreature)		//현재 용병에 대한 Dynamic 잠재능력 갱신
	{
		// Zeroing first means a potential type absent now does not keep a value computed for an
		// earlier creature.
		InitDynamicPotentialData();
		
		PotentialData potentialData = null;
		
		potentialData = GetPotential(PotentialType.MPConstUpFromHP);
		if(!Object.Equals(potentialData, null))
			this.mpConstUpFromHP = Mathf.FloorToInt(InventoryCreature.originalMaxHP * potentialData.value);

		potentialData = GetPotential(PotentialType.APConstUpFromHP);
		if(!Object.Equals(potentialData, null))
			this.apConstUpFromHP = InventoryCreature.originalMaxHP * potentialData.value;

		potentialData = GetPotential(PotentialType.HPConstUpFromMP);
		if(!Object.Equals(potentialData, null))
			this.hpConstUpFromMP = Mathf.FloorToInt(InventoryCreature.originalMaxMP * potentialData.value);
		
		potentialData = GetPotential(PotentialType.APConstUpFromMP);
		if(!Object.Equals(potentialData, null))
			this.apConstUpFromMP = InventoryCreature.originalMaxMP * potentialData.value;
		
		
		potentialData = GetPotential(PotentialType.CRConstUpFromDR);
		if(!Object.Equals(potentialData, null))
			this.crConstUpFromDR = InventoryCreature.originalDR * potentialData.value;

		potentialData = GetPotential(PotentialType.DGRConstUpFromDR);
		if(!Object.Equals(potentialData, null))
			this.dgrConstUpFromDR = InventoryCreature.originalDR * potentialData.value;
		
		
		potentialData = GetPotential(PotentialType.HRConstUpFromCR);
		if(!Object.Equals(potentialData, null))
			this.hrConstUpFromCR = InventoryCreature.originalCR * potentialData.value;
		
		potentialData = GetPotential(PotentialType.CARConstUpFromHR);
		if(!Object.Equals(potentialData, null))
			this.carConstUpFromHR = InventoryCreature.originalHR * potentialData.value;
		
		potentialData = GetPotential(PotentialType.CADRConstUpFromCAR);
		if(!Object.Equals(potentialData, null))
			this.cadrConstUpFromCAR = InventoryCreature.originalCAR * potentialData.value;
		
	}
	
	public float GetValueAtIndex(int statIndex)
	{
		// Any index outside 0 to 8 falls through to 0.
		switch(statIndex)
		{
		case 0: return this.hpRuneBonus;
		case 1: return this.apRuneBonus;
		case 2: return this.masteryRuneBonus;
		case 3: return this.crRuneBonus;
		case 4: return this.drRuneBonus;
		case 5: return this.dgrRuneBonus;
		case 6: return this.hrRuneBonus;
		case 7: return this.carRuneBonus;
		case 8: return this.cadrRuneBonus;
		default: break;
		}
		return 0.0f;
	}

	//특정 세팅 페이지에서 타이틀에 기본 룬 옵션 스탯을 표시하기 위해 쓰인다
	public float GetBaseStatAmount()
	{
		// Returns the first positive stat in index order, or 0 if there is none. GetBaseStatType
		// walks the same order, so the two agree on which stat is meant.
		for(int i = 0 ; i < 9 ;++i)
		{
			if(GetValueAtIndex(i) > 0)
			{
				return GetValueAtIndex(i);
			}
		}
		return 0;
	}
	
	public HeroStatType GetBaseStatType()
	{
		// Falls back to CombatPower when no base stat is positive.
		for(int i = 0 ; i < 9 ;++i)
		{
			if(GetValueAtIndex(i) > 0)
			{
				switch (i) {
				case 0: return HeroStatType.HP;
				case 1: return HeroStatType.AP;
				case 2: return HeroStatType.Mastery;
				case 3: return HeroStatType.CR;
				case 4: return HeroStatType.DR;
				case 5: return HeroStatType.DGR;
				case 6: return HeroStatType.HR;
				case 7: return HeroStatType.CAR;
				case 8: return HeroStatType.CADR;
				default: break;
				}
			}
		}
		return HeroStatType.CombatPower;
	}

	public bool isWeared()
	{
		// Any value other than -1 counts as worn; UnSetRuneItem in the manager writes -1 when the
		// rune is taken off.
		if(this.creatureInstanceID != -1)
		{
			return true;
		}
		return false;
	}
	
	public bool isGradeUP()
	{
		if(this.enchantCount >= 15)
		{
			return false;
		}
		return true;
	}

	public bool isSmeltUP()	//연마
	{
		return false;
	}
	public bool isOptionChange()//	OptionChange
	{
		// True when at least one slot passes Global.IsValidValue on its instanceID; CopyData
		// assigns a generated instanceID only to filled slots.
		int changedOption = 0;
		foreach(PotentialData data in this.potentials)
		{
			if(data != null && Global.IsValidValue(data.instanceID))
				changedOption += 1;
		}
		if(changedOption > 0)
		{
			return true;
		}
		
		return false;
	}
	public bool isBelong()//귀속 가능 false
	{
		return false;
	}

	public bool IsDisAssemblyLock() //분해 잠금
	{
		return this._isDisAssemblyLock;
	}

	public bool IsEnchantWithTrasncedMax()
	{
		return 15 == this.enchantCount;
	}
	
	public bool IsTranscend()
	{
		return (this.enchantCount > 15);
	}

	public int GetMaxEncahntWithTrancend()
	{
		return 15;
	}
	
	public bool CanTranscend()
	{
		return false;
	}

	public bool IsHighGrade()
	{
		return this.data.runeGrade >= 4;
	}
}
