/*
 * Singleton that decides which lord skills the user may use and runs them in a dungeon.
 * SelectBattleSkills picks, for each of four skill ids whose dungeon is cleared, one table row the
 * lord's level allows. CreateInfo turns those rows into skill objects and hooks the stage's
 * turn-end event, and DestroyInfo undoes both. Action runs one skill at a time through
 * currentSkill. Skills with lasting effects enter activeEffectDataList through PushLordSkillEffect
 * and leave it at a turn end once their flag is off. The selected skill id is cached per nickname
 * in an ES2 save entry.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Diagnostics;
using static GameSnapShotSystem;

public class LordActiveSkillManager
{

    //***********************************************************************************
    //	member variable
    //***********************************************************************************

    private string cacheLordSkillString;

    /// <summary>
    /// At most one row per skill id, sorted by id once SelectBattleSkills finishes.
    /// </summary>
    List<ActiveSkillValue> _enableBattleSkiils = new List<ActiveSkillValue>();          // 선택한 스킬
    /// <summary>
    /// Built by CreateInfo, one object per enabled row; CreateInfo only adds, so DestroyInfo or
    /// Clear must empty it before a rebuild.
    /// </summary>
    List<LordActiveSkill> _dungeonSkillContainer = new List<LordActiveSkill>();         // 습득한 스킬

    [HideInInspector]
    public List<LordActiveSkill> activeEffectDataList = new List<LordActiveSkill>();

    /// <summary>
    /// Ids that became enabled, or changed level, in the last ProcessNewLordSkillDirection.
    /// </summary>
    List<int> _learnedSkillIDs = new List<int>();

    /// <summary>
    /// 0 means not yet loaded and makes the getter read the save entry; -1 marks no usable choice.
    /// </summary>
    private int _selectedBattleSkillID;
    private LordActiveSkill _currentSkill;

    //***********************************************************************************
    //	function
    //***********************************************************************************
    private LordActiveSkillManager()
    {
    }

    private static readonly LordActiveSkillManager _instance = new LordActiveSkillManager();

    //***********************************************************************************
    //	property
    //***********************************************************************************
    public List<ActiveSkillValue> enableBattleSkiils
    {
        get { return _enableBattleSkiils; }
    }

    public int selectedBattleSkillID
    {
        get
        {
            // Any nonzero value, -1 included, is returned as cached; only Clear sets it back to 0
            // and forces a reload.
            if (_selectedBattleSkillID != 0)
                return _selectedBattleSkillID;

            if( string.IsNullOrEmpty( cacheLordSkillString ) )
            {
                cacheLordSkillString = UtilFunc.VALRITOSaveFilePath(VALRITOSaveDataType.VALRITOUserData, "CacheSelectLordSkillID");
            }

            string loadData = string.Empty;
            if (ES2.Exists(cacheLordSkillString))
            {
                loadData = ES2.Load<string>(cacheLordSkillString);

                // The entry holds nickname and id separated by a bar; an entry saved under another
                // nickname gives -1.
                string[] datas = loadData.Split('|');
                if (LordUserManager.instance.lordUser.nickName.Equals(datas[0]))
                {
                    int.TryParse(datas[1], out _selectedBattleSkillID);
                }
                else
                {
                    _selectedBattleSkillID = -1;
                }                
            }
            else
            {
                _selectedBattleSkillID = -1;
            }

            if (Global.IsValidValue(_selectedBattleSkillID))
            {
                // A saved id is kept only while the dungeon tied to its skill is cleared.
                int dungeonID = GetDungeonIDWithLordSkill((LordActiveSkillIndex)_selectedBattleSkillID);
                bool isClear = DungeonManager.instance.isClearDungeon(dungeonID, false);
                if (isClear == false)
                {
                    _selectedBattleSkillID = -1;
                }

            }          

            return _selectedBattleSkillID;
        }
        set
        {
            _selectedBattleSkillID = value;
            string saveData = string.Format("{0}|{1}", LordUserManager.instance.lordUser.nickName, _selectedBattleSkillID.ToString());
            // Writes to the path the getter builds, so the getter must have run since the last
            // Clear; SelectBattleSkills reads it just before it sets it.
            ES2.Save<string>(saveData, cacheLordSkillString);
        }
    }

    public List<LordActiveSkill> dungeonSkillContainer
    {
        get { return _dungeonSkillContainer; }
    }

    public LordActiveSkill currentSkill
    {
        get { return _currentSkill; }
        set { _currentSkill = value; }
    }

    public static LordActiveSkillManager instance
    {
        get { return _instance; }
    }

    public void Clear()
	{
		activeEffectDataList.Clear();
		_enableBattleSkiils.Clear();
		dungeonSkillContainer.Clear();
        _learnedSkillIDs.Clear();
		// 0 rather than -1, so the next read reloads from the save entry.
		_selectedBattleSkillID = 0;
        _currentSkill = null;
        cacheLordSkillString = null;
    }

    public void Create()
    {
        // Removing before adding keeps a single subscription when Create runs more than once.
        EventGenerator.instance.OnLordInfo -= new EventGenerator.DelegateLordInfo(OnUpdateLordInfo);
        EventGenerator.instance.OnLordInfo += new EventGenerator.DelegateLordInfo(OnUpdateLordInfo);
    }

    /// <summary>
    /// 로드 스킬 졍보 생성
    /// </summary>
    public void CreateInfo()
    {
        activeEffectDataList.Clear();

        foreach (ActiveSkillValue asv in _enableBattleSkiils)
        {
            LordActiveSkill las = null;
            ActiveData activeData = ActiveDataManager.GetData(asv.lordskillId);

            switch ((LordActiveSkillIndex)(asv.lordskillId))
            {
               
                // 메테오
                case LordActiveSkillIndex.Ifrit:
                    {
                        las = new LordActiveSkillMeteo( activeData, asv );
                    }
                    break;

                // 치유
                case LordActiveSkillIndex.Angel:
                    {
                        las = new LordActiveSkillHealing( activeData, asv );
                    }
                    break;

                // 사기진작
                case LordActiveSkillIndex.Ares:
                    {
                        las = new LordActiveSkillRaiseMorale(activeData, asv);
                    }
                    break;

                // 축복
                case LordActiveSkillIndex.Athena:
                    {
                        las = new LordActiveSkillBlessing(activeData, asv);
                    }
                    break;

            }

            // Init hands over the lord's data, which also applies masteries to the new skill.
            las.Init(LordUserManager.instance.lordData);
            dungeonSkillContainer.Add(las);
        }

        // 턴체크 받아주기
        if (GameStage.instance != null)
        {
            // The same remove-then-add keeps one turn-end handler on the stage.
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
            GameStage.instance.OnCampEndTurnEvent += OnEndTurnCamp;
        }
    }

    public void ResetEffectInfo()
    {
        activeEffectDataList.Clear();
    }

    /// <summary>
    /// 로드스킬 함수 가능한지 체크
    /// </summary>
    public bool IsCastableLordSkillFunction()
    {
        if (!GameRule.IsOverMinLevelLearnableLordSkill())
        {
            return false;
        }

        if (dungeonSkillContainer.Count <= 0)
        {
            return false;
        }

        return true;
    }

    public void DestroyInfo()
    {
        // 로드 스킬 준비 상태 초기화
        if (dungeonSkillContainer != null)
        {
            foreach (LordActiveSkill item in dungeonSkillContainer)
            {
                // Resets each skill first, so lasting bonuses such as lordBonusDR and lordBonusAP
                // return to 0 before the objects are dropped.
                item.ReadyToActive();
            }
        }
        
        if( dungeonSkillContainer != null )
        {
            dungeonSkillContainer.Clear();
        }
        
        ClearCurrentSkill();

        // 턴체크 제거
        if (GameStage.instance != null)
        {
            GameStage.instance.OnCampEndTurnEvent -= OnEndTurnCamp;
        }
    }






    /// <summary>
    /// 로드 스킬 행동
    /// </summary>
    public bool Action( int activeSkillID )
    {
        // A new cast is refused until currentSkill is cleared again.
        if (currentSkill != null)
            return false;

        for (int i = 0; i < dungeonSkillContainer.Count; i++)
        {
            LordActiveSkill skill = dungeonSkillContainer[i];
            if (skill.activeData.lordskillId != activeSkillID)
                continue;

            currentSkill = skill;

            // On failure currentSkill is reset and the search stops; an id with no matching skill
            // also returns false.
            if( currentSkill.Action())
            {
				return true;
            }
			else
			{
				currentSkill = null;
				break;
			}
		}

        return false;
    }

    public void ClearCurrentSkill()
    {
        currentSkill = null;
    }

    public void ProcessNewLordSkillDirection( int dungeonID )
    {
        List<ActiveSkillValue> oldSkills = new List<ActiveSkillValue>();
        ClearLearnedSkillInfo();

        foreach (ActiveSkillValue data in _enableBattleSkiils)
        {
            oldSkills.Add(data);
        }

        SelectBattleSkills();

        foreach (ActiveSkillValue data in _enableBattleSkiils)
        {
            // A row counts as new when no old row has both the same id and the same level, so a
            // level rise of a known skill is reported too.
            var equalData = oldSkills.Find(x => { return data.lordskillId == x.lordskillId && data.skillLevel == x.skillLevel; });
            if (equalData == null)
            {
                _learnedSkillIDs.Add(data.lordskillId);
                EventGenerator.instance.LordEvent(LordEventType.OpenSkill, data.lordskillId);
            }
        }
    }

    private void SelectBattleSkills()
    {
        int level = LordUserManager.instance.lordData.lordLevel;

        _enableBattleSkiils.Clear();

        // The four skill ids whose dungeons' clear state gates them.
        int[] lordSkillIDs = new int[] { 0x10000001, 0x10000002, 0x10000003, 0x10000004 };
        bool[] isClearDungeons = new bool[lordSkillIDs.Length];


        for( int i = 0; i < lordSkillIDs.Length; ++i )
        {
            int dungeonID = GetDungeonIDWithLordSkill((LordActiveSkillIndex)lordSkillIDs[i]);
            isClearDungeons[i] = DungeonManager.instance.isClearDungeon(dungeonID, false);
        }

		// Walking backward and keeping the first row per id means the highest-index row the level
		// allows wins. Example: one id has rows 3 (userLevel 1) and 7 (userLevel 10); at level 12
		// row 7 is kept, while at level 5 row 7 is skipped and row 3 kept.
		for ( int i = ActiveSkillValueManager.instance.data.Length - 1; i >= 0; i-- )
        {
            ActiveSkillValue activeSkillValue = ActiveSkillValueManager.instance.data[i];

            if (level < activeSkillValue.userLevel)
                continue;

            // Ids outside the four listed stay locked.
            bool isLockedLordSkill = true;
            for (int skillIdx = 0; skillIdx < lordSkillIDs.Length; ++skillIdx)
            {
                if (lordSkillIDs[skillIdx] != activeSkillValue.lordskillId)
                    continue;

                if (isClearDungeons[skillIdx])
                {
                    isLockedLordSkill = false;
                    break;
                }
            }

            if (isLockedLordSkill)
                continue;

            // 이미 스킬목록존재시 중복추가 안됨.
            ActiveSkillValue currentSkillValue = _enableBattleSkiils.Find( delegate( ActiveSkillValue o ) { return activeSkillValue.lordskillId == o.lordskillId; } );

            if (currentSkillValue != null)
                continue;

            _enableBattleSkiils.Add(activeSkillValue);
        }

        // The default choice is the first row added, taken before the sort by id.
        if (Global.IsInvalidValue(selectedBattleSkillID) && _enableBattleSkiils.Count > 0)
        {
            selectedBattleSkillID = _enableBattleSkiils[0].lordskillId;
        }

        _enableBattleSkiils.Sort(new ActiveSkillValueComparer());

        ErrorCheck(level);
    }

	/// <summary>
	/// 현재 적용 중인 범프 제거 - 던전 종료시
	/// </summary>
	public void RemoveAllLordBuff()
	{
		bool mustFlipCamps = false;

		foreach ( LordActiveSkill lordActiveSkill in dungeonSkillContainer )
		{
			// Only skills with a lasting effect in force are removed, and the HUD is refreshed
			// once if any was.
			if ( lordActiveSkill.isRemainTurnInfluence == false )
            {
                continue;
            }

			mustFlipCamps = true;

			// RemoveLordSkillEffect calls ReadyToActive, which zeroes the skill's bonus.
			RemoveLordSkillEffect( lordActiveSkill );
		}

		if ( mustFlipCamps == true )
		{
			foreach ( var camp in GameStage.instance.playerCamp )
			{
				camp.assets.hud.UpdateStatusEffect();
			}
		}
	}

    public bool IsEnableActiveSkill(int lordSkillID)
    {
        foreach (ActiveSkillValue item in _enableBattleSkiils)
        {
            if (item.lordskillId == lordSkillID)
                return true;
        }

        return false;
    }

    public ActiveSkillValue GetActiveSkillValue(int lordSkillID)
    {
        foreach (ActiveSkillValue item in _enableBattleSkiils)
        {
            if (item.lordskillId == lordSkillID)
                return item;
        }

        return null;
    }

    private int GetDungeonIDWithLordSkill( LordActiveSkillIndex lordSkillID )
    {
        if (lordSkillID == LordActiveSkillIndex.Ifrit)      return 1052784;
        else if (lordSkillID == LordActiveSkillIndex.Angel) return 1056880;
        else if (lordSkillID == LordActiveSkillIndex.Ares)  return 1060976;
        else if (lordSkillID == LordActiveSkillIndex.Athena) return 1065072;

        return -1;
    }

    /// <summary>
    /// Maps each of the four dungeon ids to one of the four skill ids; any other dungeon gives -1.
    /// </summary>
    public int GetTakeLordSkillWithDungeonID(int dungeonID)
    {
        switch (dungeonID)
        {
			case 1052784:   return 0x10000001;

			case 1056880:   return 0x10000002;

			case 1060976:   return 0x10000003;

			case 1065072:   return 0x10000004;

			default:
                return -1;
        }
    }

    public LordActiveSkill GetLordActiveSkill(int lordSkillID)
    {
        for (int i = 0; i < dungeonSkillContainer.Count; i++)
        {
            LordActiveSkill skill = dungeonSkillContainer[i];
            if (skill.activeData.lordskillId != lordSkillID)
                continue;

            return skill;
        }

        return null;
    }

    public bool HaveLearnedSkill()
    {
        return _learnedSkillIDs.Count > 0;
    }

    public void ClearLearnedSkillInfo()
    {
        _learnedSkillIDs.Clear();
    }

    public bool IsEnableLordSkill()
    {
        return enableBattleSkiils.Count > 0;
    }

    /// <summary>
    /// Event
    /// </summary>
    void OnEndTurnCamp(GameCampType campType, int turnNo)
    {
        // Each skill updates its turn state first, and any skill whose flag is then off is
        // removed. A lasting skill that just finished is therefore dropped in the same call, and
        // skills that never had an effect get ReadyToActive too.
        foreach (LordActiveSkill activeSkill in dungeonSkillContainer)
        {
            activeSkill.OnEndTurnCamp(campType, turnNo);

            if (!activeSkill.isRemainTurnInfluence)
            {
                RemoveLordSkillEffect(activeSkill);
            }
        }
    }

    private void OnUpdateLordInfo(LordFlag flag, LordFlagParameter parameter)
    {
        if (UtilFunc.HasFlag(flag, LordFlag.Level) == true)
        {
            SelectBattleSkills();
        }
    }

    private void ErrorCheck(int userLevel)
    {
    }

    public void PushLordSkillEffect(LordActiveSkill lordActiveSkill)
    {
        // Replacing an existing entry skips the icon refresh; only an added entry triggers it.
        for (int i = 0; i < activeEffectDataList.Count; i++)
        {
            LordActiveSkill item = activeEffectDataList[i];
            if(item.activeData.lordskillId == lordActiveSkill.activeData.lordskillId)
            {
                // 있으면 교체
                activeEffectDataList[i] = lordActiveSkill;
                return;
            }
        }

        activeEffectDataList.Add(lordActiveSkill);
		GUIManager.instance.uibattleInfo.UpdateBuffDebuffIcon();
    }

    private void RemoveLordSkillEffect(LordActiveSkill lordActiveSkill)
    {
        lordActiveSkill.ReadyToActive();
        activeEffectDataList.Remove(lordActiveSkill);
    }

    public void RestoreInfluences(List<InGameSnapInfo.LordSkillInfluenceSnapInfo> lordSkillInfluenceSnapInfos)
    {
        LordActiveSkill activeSkill = null;

        foreach (var lordSkillInfluenceSnapInfo in lordSkillInfluenceSnapInfos)
        {
            // Snapshot entries with no matching built skill are skipped, so CreateInfo must have
            // run first.
            activeSkill = dungeonSkillContainer.Find( e => e.activeSkillValue.lordskillId == lordSkillInfluenceSnapInfo.skillId );

            if( activeSkill != null )
            {
                activeSkill.RestoreInfluence(lordSkillInfluenceSnapInfo);
            }
        }
    }

    private class ActiveSkillValueComparer : IComparer<ActiveSkillValue>
    {
        public int Compare(ActiveSkillValue leftValue, ActiveSkillValue rightValue)
        {
			// The sign of the id difference gives ascending lordskillId order.
			return leftValue.lordskillId - rightValue.lordskillId;
        }
    }

    [Conditional("CHECK_LORD_SKILL")]
    void FunctionStartLog( string msg ) {}

    [Conditional("CHECK_LORD_SKILL")]
    void FunctionLog( string msg ) {}

    [Conditional("CHECK_LORD_SKILL")]
    void FunctionEndLog( string msg ) {}

}
