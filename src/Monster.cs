/*
 * Runs an enemy unit on the battle map. Init derives a monster category from the table's boss
 * value and the spawn context, then builds stats, assets, data and five skill slots, then the AI,
 * then the immunities. InitAI stores the AI both in the inherited ai field and in mai, which
 * IsActable and StartTurn read. For power and boss categories it also loads powerMonData, which
 * InitImmuneData then reads. Each turn, StartTurn queues states onto the character's state queue:
 * ready, camera move, then start action. It skips the turn when the AI is not in a combat mode.
 */
using System.Collections;
using UnityEngine;

public class Monster : Character
{
	/// <summary>
	/// Seconds the OnStartAction coroutine waits after an action starts.
	/// </summary>
	public const float DelayForAI = 0.5f;
	protected MonsterType _monsterAIType;
	protected CharactersAI mai;
	protected bool IsDestroyDirectingEffect = false;
	/// <summary>
	/// Filled only by InitAI, and only for power and boss categories. It stays null for
	/// NormalMonster, StrengthNormalMonster, NormalBossMonster, ChallengeMonster, InfinityMonster
	/// and RaidMonster, and then InitImmuneData adds no extra immunities.
	/// </summary>
	private PowerMon _powerMonData;
	public MonsterType monsterAIType
	{
		get { return _monsterAIType; }
		set { _monsterAIType = value; }
	}

	public MonsterData mdata { get; set; }
	public MapObject subordinatingObject { get; set; }	

	public PowerMon powerMonData
	{
		get { return _powerMonData; }
	}

#region OVERRIDE_PROPERTIES
	/// <summary>
	/// The getter returns the stage's player camp whatever the map or spawn type.
	/// </summary>
	public override Camp opponentCamp 
	{
		get { return GameStage.instance.playerCamp; }
	}
#endregion

#region INTERFACE_IMPLEMENTATION
	/// <summary>
	/// Besides the base check, the unit acts only while mai is in Battle, BattleSupport or
	/// MoveToOccupyTile mode. Any other mode makes StartTurn skip the turn. InitAI must have set
	/// mai before this is called.
	/// </summary>
	public override bool IsActable()
	{
		AIStateMode curMode = mai.aistatemode;
		return base.IsActable() && 
			(curMode == AIStateMode.Battle || curMode == AIStateMode.BattleSupport || curMode == AIStateMode.MoveToOccupyTile);
	}
#endregion

#region OVERRIDE_METHODS
	/// <summary>
	/// The test is on type only, so any Monster, including this one, counts as an ally.
	/// </summary>
	public override bool IsAlly(Character rhs)
	{
		return rhs is Monster;
	}

	public override bool IsOpponent(Character rhs)
	{
		// A map object is an opponent only if it reports this monster as its own opponent, so that
		// side decides the relation.
		return rhs is Player || (rhs is MapObject && (rhs as MapObject).IsOpponent(this));
	}
#endregion
    public void SetTileColorWhenSelected()
    {
        // Tiles already marked castable or affected for an ally keep that marking. Otherwise the
        // attribute is reset to None before SelectedObject is applied, so no earlier marking stays
        // mixed in.
        if (assets.tile.attribute == TileAttribute.CastableTileWithAlly || assets.tile.attribute == TileAttribute.AffectedTileWithAlly)
            return;
        assets.tile.SetAttribute(TileAttribute.None);
        assets.tile.SetAttribute(TileAttribute.SelectedObject, true);
    }

	public void Init(CreatureData characterData, MonsterData monsterData)
	{
		base.Init(characterData);

		// GetMonsterType reads specialspawn. InitAI switches on monsterAIType and reads
		// mdata.monsterId, so both must be set before InitAI. InitImmuneData comes last because it
		// reads the powerMonData that InitAI loads.
		monsterAIType = GetMonsterType(monsterData);
		mdata = monsterData;
		stats = new MonsterStatContainer(this , mdata);
		assets = new MonsterAsset(this);
		data = new CreatureDataContainer(this, characterData, LordType.None, monsterData);

		// Five skill slots, indices 0 to 4, are filled from the data container just built.
		for (int i = 0; i < 5; i++)
		{
			skills.AddSkill(data.skillId(i));
		}
        InitSkillLenth();
		InitAI();
		InitImmuneData();
	}

	protected override void Awake()
	{
		characterType = CharacterType.Monster;
	}

	protected override void OnDestroy()
	{
		// call core method
		base.OnDestroy();
	}

#region Update & Game Rule
	public override void StartGame()
	{
		// call core method
		base.StartGame();

		isRunningAI = true;
		// Computed from the tile the monster stands on when the game starts, and computed again in
		// ResumeGame.
		_Isolated = GameStage.currentMap.IsolatedTile(assets.tile);
   	}

	public override void PostStartGame()
	{
		// In a mirror infinity dungeon, every monster first gets the dungeon passive skill with id
		// 11534600. The general dungeon passives for its character type are applied after that.
		if (GameStage.instance.stageType == GameStageType.InfinityDungeon && GameRule.instance.IsMirrorDungeon(DungeonManager.instance.curDungeonId))
		{
			skills.AddAndApplyDungeonPassiveSkill(11534600);
		}

		ApplyDungeonPassiveSkill(characterType);
	}

	public override void StartTurn()
	{
		if (stats.IsDead())
			return;

		// 원정을 나갔는지 확인해준다.
		if (mai.EnableChangeAIState(mdata.tribalism))
		{
			// When the AI allows a state change for this tribalism value, the full base start turn
			// runs. Otherwise the branch below repeats its setup steps by hand and queues only
			// ReadyActionState.
			base.StartTurn();
		}
		else
		{
			// Captured before the turn-start updates, because those updates can change the
			// no-attack effect. Comparing afterwards detects a no-attack state that has just
			// ended.
			bool beforeNoAttack = effects.IsNoAttack;

			InitDataStartTurn();
			InitActionPhaseStartTurn();
			UpdateContainerStartTurn();
			if (assets.hud != null)
				assets.hud.UpdateHud();

			states.PushToBack<ReadyActionState>();

			// stun 상태가 풀렸다면 StartTurnState(제 2의 시작 단계)를 추가해준다.
			if (beforeNoAttack == true && effects.IsNoAttack != beforeNoAttack)
			{
				states.PushToBack<StartTurnState>();
			}
		}

		// Checked again because the turn-start processing above can leave the unit dead.
		if (stats.IsDead())
			return;

		// Not actable here also covers any AI mode other than the three combat modes checked in
		// IsActable.
		if (!IsActable())
		{
			SkipTurn(true, true);
			return;
		}

		RemarkAdvantageDisAdvantageTiles();

		// States run in queue order, so the camera move comes before the action. StartActionState
		// is queued only when no turn-start skill was cast.
		states.PushToBack<CameraMoveState>();

		// start turn 시점에 시전할 수 있는 스킬이 존재하는지 체크한다.
		if (!CastStartTurnTimingSkill())
		{
			states.PushToBack<StartActionState>();
		}

		GUIManager.instance.uiGameGUI.StartTurn();
		GUIManager.instance.uibattleInfo.UpdateBattleInfo(this);

		RefreshSkillInfoInTile();
		RegisterActionButton();
	}

	public override void ResumeStartTurn()
	{
		// On resume the position is re-marked and StartActionState is executed directly rather
		// than queued.
		base.ResumeStartTurn();

		RemarkCurrentPosition();
		GUIManager.instance.uiGameGUI.ResumeStartTurn();

		// resume시 이전 캐스팅 state까지 다시 실행시킨다.
		states.ExecuteState<StartActionState>();
	}

	protected override void RegisterActionButton()
	{
		// Binds the action button window to this monster for its turn and resets the button
		// states.
		ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		actionButtonGUI.StartTurn(this);
		actionButtonGUI.InitButtonState();
	}

	protected override void UnRegisterActionButton()
	{
		ActionButtonGUI actionButtonGUI = GUIManager.instance.GetWindow(WindowType.ActionButtonGUI) as ActionButtonGUI;
		actionButtonGUI.EndTurn(this);
	}

	public override void StartAction()
	{
		// call core method
		base.StartAction();

		if (stats.IsDead()) return;

		// Runs after the base action start and the dead check, so a dead monster does not mark its
		// tile.
		SetTileColorWhenSelected();

		StartCoroutine(OnStartAction());
	}

	IEnumerator OnStartAction()
	{
		yield return new WaitForSeconds(DelayForAI);
	}

	public override void OnExitState(GameState exitedState)
	{
		base.OnExitState(exitedState);
	}
#endregion

	public override void CallDieHandler()
	{
		// The trace log entry is added before the base die handler runs.
		StatChangeTraceLogManager.instance.AddCreatureTraceLog(this);

		// call core method
		base.CallDieHandler();
	}

	public override void ResumeGame()
	{
		base.ResumeGame();

		// Mirrors StartGame: the AI is switched back on and isolation is recomputed from the
		// current tile.
		isRunningAI = true;
		_Isolated = GameStage.currentMap.IsolatedTile(assets.tile);
	}

	/// <summary>
	/// Chooses the AI class from monsterAIType. The challenge, infinity, world boss and raid
	/// categories read specialspawn, and GetMonsterType returns them only when specialspawn was
	/// non-null. Each AI is stored in both ai and mai, so every class used must derive from
	/// CharactersAI. A category with no case, such as None, gets no AI here.
	/// </summary>
	protected override void InitAI()
	{
		switch (monsterAIType)
		{
			// stage에서 등장하는 장신구 착용 몬스터. 
			// tbl Character에서 monsterboss 값이 4인 몬스터. (미노타우로스)
			// 파워 몬스터 : Idle 비주얼 변경 및 통과 불가능(미노타우로스)
			case MonsterType.NormalMonster:
			case MonsterType.StrengthNormalMonster:
			case MonsterType.PowerMonster:
			case MonsterType.NormalBossMonster:
				if (monsterAIType == MonsterType.PowerMonster)
				{
					_powerMonData = PowerMonManager.GetData(mdata.monsterId);
				}
				ai = mai = new CharactersAI(this);
				break;
			// 스메드리.
			case MonsterType.DropBossMonster:
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
				ai = mai = new MonsterBossAI(this, powerMonData);
				break;

			case MonsterType.ChallengeMonster: 
			case MonsterType.PowerChallengeMonster: // 스페셜 이벤트 던전 
				if (monsterAIType == MonsterType.PowerChallengeMonster)
				{
					_powerMonData = PowerMonManager.GetData(mdata.monsterId);
				}
				ai = mai = new ChallengeMonsterAI(this, specialspawn.aIStateDataType);
				break;				
			case MonsterType.InfinityMonster:
			case MonsterType.InfinityPowerMonster: // 무한 던전  
				if (monsterAIType == MonsterType.InfinityPowerMonster)
				{
					_powerMonData = PowerMonManager.GetData(mdata.monsterId);
				}
				ai = mai = new InfinityMonsterAI(this, specialspawn.aIStateDataType);
				break;
			case MonsterType.InfinityBossMonster:	// 무한 던전 - 보스몬스터
				
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
				ai = mai = new InfinityMonsterBossAI(this, powerMonData , specialspawn.aIStateDataType);
				break;				
			case MonsterType.WorldBossRaidMonster:
			case MonsterType.WorldBossRaidPowerMonster:
			case MonsterType.WorldBossRaidBossMonster:
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);
				// World boss units whose spawn data has a valid move-to-target tag get
				// DefenseMonsterAI; the others get CharactersAI. All three world boss categories
				// load power data first.
				if(Global.IsValidValue(specialspawn.aIStateDataType.moveToTargetTag))
				{
					ai = mai = new DefenseMonsterAI(this);
				}
				else
				{
					ai = mai = new CharactersAI(this);
				}
				break;
			case MonsterType.BossMonster:
			case MonsterType.ChallengeBossMonster: // 스페셜 이벤트 던전 - 보스몬스터  
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
				// 보스몬스터는 도망 다니는 몬스터.
				if (monsterAIType == MonsterType.BossMonster)
				{
					ai = mai = new MonsterBossAI(this, powerMonData);
				}
				else
				{
					ai = mai = new ChallengeMonsterBossAI(this, powerMonData, specialspawn.aIStateDataType);
				}
				break;
			case MonsterType.RaidMonster:
			case MonsterType.RaidPowerMonster:
			case MonsterType.RaidBossMonster:
				// All raid units take specialspawn.raidAIData. The plain raid monster loads no
				// power data. The power one loads it but keeps RaidMonsterAI, and the raid boss
				// passes it to RaidMonsterBossAI.
				if(monsterAIType == MonsterType.RaidMonster)
				{
					ai = mai = new RaidMonsterAI(this , specialspawn.raidAIData);
				}
				else if(monsterAIType == MonsterType.RaidPowerMonster)
				{
					_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
					ai = mai = new RaidMonsterAI(this , specialspawn.raidAIData);
				}
				else
				{
					_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
					ai = mai = new RaidMonsterBossAI(this , _powerMonData , specialspawn.raidAIData);
				}
				break;
			case MonsterType.DefenseNormalBossMonster:
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);
				ai = mai = new MonsterBossAI(this, powerMonData);
				break;
			case MonsterType.DefenseAttackTagMonster:
			case MonsterType.DefenseMovingAttackTagMonster:
			case MonsterType.DefenseMovingAttackOppositeMonster:
			case MonsterType.DefenseAttackWithTagMonster:
			case MonsterType.DefenseAttackTagBossMonster:
			case MonsterType.DefenseMovingAttackTagBossMonster:
			case MonsterType.DefenseMovingAttackOppositeBossMonster:
			case MonsterType.DefenseAttackWithTagBossMonastger:
				_powerMonData = PowerMonManager.GetData(mdata.monsterId);	// tbl PowerMon의 id를 쓴다.
				ai = mai = new DefenseMonsterAI(this);
				break;
		}
	}

	/// <summary>
	/// Casts the table's boss byte to a category and refines the normal, power and boss families by
	/// spawn type. Example: a boss value of PowerMonster with spawnType InfinityDungeonType returns
	/// InfinityPowerMonster. With no specialspawn it returns PowerMonster, and any unlisted boss
	/// value returns None.
	/// </summary>
	private MonsterType GetMonsterType(MonsterData monsterData)
	{
		MonsterType monsterType = (MonsterType)monsterData.boss;
		switch (monsterType)
		{
		case MonsterType.NormalMonster:
		case MonsterType.StrengthNormalMonster:
		// CooBoxMonster joins the normal family, so it never comes back as its own category.
		case MonsterType.CooBoxMonster:
			if (specialspawn == null)
			{
				return MonsterType.NormalMonster;
			}

			if (specialspawn.spawnType == SpawnType.InfinityDungeonType)
			{ 
				return MonsterType.InfinityMonster;
			}
			if (specialspawn.spawnType == SpawnType.SpecialChallengeType)
			{ 
				return MonsterType.ChallengeMonster;
			}
			if (specialspawn.spawnType == SpawnType.GuildRaidtype)
			{ 
				return MonsterType.RaidMonster;
			}
			if (specialspawn.spawnType == SpawnType.WorldBossRaidType)
			{
				return MonsterType.WorldBossRaidMonster;
			}
			// Any other spawn type falls back to the plain category; the power and boss families
			// below do the same.
			return MonsterType.NormalMonster;
		case MonsterType.NormalBossMonster:
			return MonsterType.NormalBossMonster;
		case MonsterType.PowerMonster:
			if (specialspawn == null)
			{
				return MonsterType.PowerMonster;
			}

			if (specialspawn.spawnType == SpawnType.InfinityDungeonType)
			{ 
				return MonsterType.InfinityPowerMonster;
			}
			if (specialspawn.spawnType == SpawnType.SpecialChallengeType)
			{ 
				return MonsterType.PowerChallengeMonster;
			}
			if (specialspawn.spawnType == SpawnType.GuildRaidtype)
			{
				//길드 레이드
				return MonsterType.RaidPowerMonster;
			}
			if (specialspawn.spawnType == SpawnType.WorldBossRaidType)
			{
				return MonsterType.WorldBossRaidPowerMonster;
			}
			return MonsterType.PowerMonster;
		case MonsterType.DropBossMonster:
			return MonsterType.DropBossMonster;
		case MonsterType.BossMonster:
			if (specialspawn == null)
			{
				return MonsterType.BossMonster;
			}
			
			if (specialspawn.spawnType == SpawnType.InfinityDungeonType)
			{ 
				return MonsterType.InfinityBossMonster;
			}
			if (specialspawn.spawnType == SpawnType.SpecialChallengeType)
			{ 
				return MonsterType.ChallengeBossMonster;
			}
			if (specialspawn.spawnType == SpawnType.GuildRaidtype)
			{
				// 길드 레이드
				return MonsterType.RaidBossMonster;
			}
			if (specialspawn.spawnType == SpawnType.WorldBossRaidType)
			{
				return MonsterType.WorldBossRaidBossMonster;
			}
			return MonsterType.BossMonster;
		//Defence
		case MonsterType.DefenseAttackTagMonster: // 특정 아군 캐릭터 제일가까운애로 타겟팅 이동후 어딜가나 압박공격몹
		case MonsterType.DefenseMovingAttackTagMonster: // 특정 아군 캐릭터 제일가까운애로 타겟팅 이동후 어딜가나 압박공격몹? 이동하는몹
		case MonsterType.DefenseMovingAttackOppositeMonster: // 특정 아군 캐릭터 제일 먼애로 타겟팅 이동후 어딜가나 압박공격몹?? 이동하고+먼데있는애렉하는 몹(이것도 저몬스터 위에껄로 돌면됨)
		case MonsterType.DefenseAttackWithTagMonster: // 특정 아군 캐릭터 주위에 무조건 이동후 부딪치면 공격몹
		case MonsterType.DefenseAttackTagBossMonster: // 특정 아군 캐릭터 제일가까운애로 타겟팅 이동후 어딜가나 압박공격몹
		case MonsterType.DefenseMovingAttackTagBossMonster: // 특정 아군 캐릭터 제일가까운애로 타겟팅 이동후 어딜가나 압박공격몹? 이동하는몹
		case MonsterType.DefenseMovingAttackOppositeBossMonster: // 특정 아군 캐릭터 제일 먼애로 타겟팅 이동후 어딜가나 압박공격몹?? 이동하고+먼데있는애렉하는 몹(이것도 저몬스터 위에껄로 돌면됨)
		case MonsterType.DefenseNormalBossMonster:
		case MonsterType.DefenseAttackWithTagBossMonastger: // 특정 아군 캐릭터 주위에 무조건 이동후 부딪치면 공격몹
			// Defense categories pass through unchanged, whatever the spawn context.
			return monsterType;
		}
		// None matches no case in InitAI, so no AI is created for it.
		return MonsterType.None;
	}
	
	//해당 파워몬스터는 타입별 변칙이 존재하므로 함수를 따로둔다.
	protected override void InitImmuneData()
	{
		base.InitImmuneData();
		
		if (powerMonData == null)
		{
			return;
		}
		
		// PowerMon columns 6 to 23 inclusive, 18 in all, each hold one immune effect type. Each
		// value is cut to a byte. It is skipped when Global marks it invalid or the effect is
		// already immune, and otherwise added. If columns 6 and 7 name the same effect, only
		// column 6 adds it.
		for(int i = 6; i <= 23; ++i)
		{
			byte immuneValue = (byte)powerMonData.GetValueAtIndex(i);
			if(Global.IsInvalidValue(immuneValue) == true) continue;
			
			SkillEffectType effectType = (SkillEffectType)immuneValue;
			if(HasImmuneEffect(effectType) == true) continue;
			
			_immuneSkillEffectList.Add(effectType);
		}
	}
	
	/// <summary>
	/// Calls the base StartTurn directly, without this class's AI-mode branch and state queuing.
	/// </summary>
	protected void CharacterClass_StartTurn()
	{
		base.StartTurn();
	}
	
	/// <summary>
	/// Returns only the base actability check, without the AI-mode condition that IsActable adds.
	/// </summary>
	public bool CharacterClass_IsActable()
	{
		return base.IsActable();
	}
	
	//skill castable tbl에서 사용함.
    public override void CollectCastableTilesBySkillCasting(GameMapTile positionTile)
    {
        // Rebuilds CastableSkillDic for a given standing tile. For each active, non-passive skill,
        // it tests the tiles of the skill's range shape around that tile. The skill id is added if
        // any of those tiles is a legal target. A null tile leaves the dictionary cleared.
        if (CastableSkillDic != null)
        {
            CastableSkillDic.Clear();
        }

		if(positionTile == null) return;
		
		for(int activeSkillDataListIndex = 0; activeSkillDataListIndex < activeSkillCount; ++activeSkillDataListIndex)       
		{
			// activeSkillIndexList maps the first activeSkillCount positions to slots in the skill
			// container.
			Skill skillData = skills[activeSkillIndexList[activeSkillDataListIndex]];
			if(ReferenceEquals(skillData, null) || skillData.IsPassive() == true) continue;

			int rangeValue = GetSkillRange(skillData);
			RangeType rangeType = (RangeType)skillData.data.skillRangeType;
			GameMap currentMap = GameStage.currentMap;
			
			PathPoint center = new PathPoint(positionTile.indexX, positionTile.indexY, positionTile.indexZ);
			BetterList<PathPoint> fillingTiles = AIManager.instance.GetTypeTiles(rangeType, rangeValue, center);
			if(ReferenceEquals(fillingTiles, null)) continue;

            for (int tileIndex = 0; tileIndex < fillingTiles.size; tileIndex++)
			{
				// The map indexer takes the point's Y, Z and X, in that order.
				GameMapTile tileTarget = GameStage.currentMap[fillingTiles[tileIndex].Y, fillingTiles[tileIndex].Z, fillingTiles[tileIndex].X];
				if(skillData.IsCastableTo(this, positionTile, tileTarget) == true)
				{
					// The key check keeps one entry per skill, however many tiles pass.
					if(CastableSkillDic.ContainsKey(skillData.data.skillId) == false)
						CastableSkillDic.Add(skillData.data.skillId, true);
				}
			}
		}
	}
	
	protected override void DyingEffect()
	{
		// A template despawn sound replaces the default, which turns isDefaultSound false. That
		// flag only affects the default DespawnOpponent effect. Example: a template with a sound
		// but no prefab plays the custom sound, then DespawnOpponent with false. A template prefab
		// is played with fixed flags whatever the sound choice.
		bool isDefaultSound = true;
		if(this.assets.template != null && string.IsNullOrEmpty(this.assets.template.despawnSoundName) == false)
		{
			SoundManager.PlayEffect(SoundDirectoryType.SFXOfCommon, assets.template.despawnSoundName, this.gameObject);
			isDefaultSound = false;
		}
		
		if(this.assets.template == null || string.IsNullOrEmpty(this.assets.template.despawnEffectPrefabName) == true)
		{
			EffectManager.PlayEffect(EffectId.DespawnOpponent, gameObject, true, isDefaultSound);
		}
		else
		{
			EffectManager.PlayEffect(assets.template.despawnEffectPrefabName, gameObject, false, true);
		}
	}
	
	protected override void DeadEffect()
	{
		base.DeadEffect();
	}

	protected override void RemoveAllEvents()
	{
		base.RemoveAllEvents();
	}
}
