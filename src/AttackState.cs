/*
 * Runs one character's skill attack as a game state. Awake reads the target tile, skill and attack
 * type from its parameters. Start aims the camera and casts the skill, which fills the owner's
 * csi.cpInfos with per-target cast power. OnUpdateFrame drives a small mode machine that may
 * freeze time for an all-strategies scale animation before PrepareAttack plays the cast effects.
 * In Attack mode, ProcessAttack fires hit, damage and damage-number callbacks as the animation
 * passes the frames listed in the vfx info. OnEndFrame flushes any unfired frames, may replay the
 * animation once for double-attack entries split off in Start, then finishes the battle
 * bookkeeping and calls Exit.
 */
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using UnityEngine;

/// <summary>
/// IsEndable always returns false, so the state ends itself: through Exit in OnEndFrame, or early
/// in Awake when its inputs are missing.
/// </summary>
public class AttackState : GameStateWithAsset
{
	/// <summary>
	/// PrepareDirection0 decides whether the all-strategies directing plays. PrepareDirection1
	/// lasts one update and resets the timer. PrepareDirection2 animates the owner's scale with
	/// time frozen. Attack fires the vfx frame callbacks. The field holding this starts at
	/// PrepareDirection0 as the enum default.
	/// </summary>
	public enum AttackStateMode
	{
		PrepareDirection0,
		PrepareDirection1,
		PrepareDirection2,
		Attack
	}

	/// <summary>
	/// Backing value for extraAnimationTime. Awake copies vfx.extraAniTime into it; it stays 0 when
	/// no vfx info is found for the animation type.
	/// </summary>
	float _extraAnimationTime = 0.0f;

	/// <summary>
	/// Call before Awake and Start if the attack should be tracked. While it is null, every
	/// RegisterTargetMember, RegisterCaster and RemoveBattleInfo call is skipped.
	/// </summary>
	public void SetCurrentBattleInfo(BattleAttackInfo battleInfo)
	{
		_currentBattleInfo = battleInfo;
	}

	protected BattleAttackInfo _currentBattleInfo;

	/// <summary>
	/// Read from the owner's skill set each time it is used. It is also the key Awake uses to look
	/// up the vfx info.
	/// </summary>
	protected override AnimationType animationType
	{
		get
		{
			return owner.skills.animationType;
		}
	}

	/// <summary>
	/// The attack animation plays a single time; PrepareDoubleAttack replays it explicitly with
	/// PlayAnimation for the repeat pass.
	/// </summary>
	protected override WrapMode wrapMode
	{
		get
		{
			return WrapMode.Once;
		}
	}

	protected override float extraAnimationTime
	{
		get { return _extraAnimationTime; }
		set { _extraAnimationTime = value; }
	}

	/// <summary>
	/// Set from parameters[0] in Awake. Later code reads castTargetTile.character again at each
	/// use, so it sees whoever occupies the tile at that moment.
	/// </summary>
	protected GameMapTile castTargetTile;
	protected Character castTarget;
	protected Skill castSkill;
	protected SkillAttackType attackType;
	/// <summary>
	/// Only set when the attack type is CoOperative and a fourth parameter is given. It is passed
	/// on to CalculateCastPower and TakeSkill.
	/// </summary>
	bool isIntimacyCoop = false;
	protected VfxInfo vfx;

	/// <summary>
	/// Next vfxFrames entry to fire on each of the three tracks. Each index only moves upward, so
	/// an entry fires at most once per pass.
	/// </summary>
	protected float hitFrame { get; private set; }
	protected float damageFrame { get; private set; }
	protected float damageNumberFrame { get; private set; }
	protected int hitFrameIndex;
	protected int damageFrameIndex;
	protected int damageNumberFrameIndex;
	/// <summary>
	/// Index into both vfx.castVoices and vfx.castVoiceFrames; at most one voice is played per
	/// update.
	/// </summary>
	int castVoiceIndex;

	protected AttackStateMode attackStateMode;
	/// <summary>
	/// Captured in Awake. The PrepareDirection2 animation multiplies from it each frame and
	/// restores it exactly when the animation ends.
	/// </summary>
	Vector3 orgLocalScale;
	/// <summary>
	/// Unscaled seconds since PrepareDirection2 began, because Time.timeScale is held at 0 during
	/// that mode.
	/// </summary>
	protected float accumTime;
	/// <summary>
	/// Set in Start for Normal attacks only, when the cast prefab carries a camera action.
	/// PrepareAttack then starts that action on the spawned effect instead of using the plain
	/// spawn.
	/// </summary>
	bool IsEffectCameraAction = false;
	/// <summary>
	/// Used only for monsters in guild raid dungeons: the factor is the owner's localScale.x
	/// divided by 17. For example, a scale of 34 gives 2, and cast and damage effects are spawned
	/// at that scale.
	/// </summary>
	bool IsReScaleEffect = false;
	float reEffectScale = 1f;
	/// <summary>
	/// After CheckDoubleAttack, holds the original cast power list minus the double-attack entries,
	/// but only when some were split off; otherwise null. PrepareDoubleAttack makes it the active
	/// list for the second pass.
	/// </summary>
	public List<CastPowerInfo> cpInfosOrigin;
	/// <summary>
	/// Set to 1 when a double attack is pending and reset to 0 when it starts, so at most one
	/// repeat pass runs.
	/// </summary>
	int repeatCount;

	public override bool IsEndable()
	{
		return false;
	}

	/// <summary>
	/// True only for a Player's Normal, non-awakening skill outside PVP, ArcadeDungeon and
	/// DimensionBreak stages.
	/// </summary>
	bool DoesEmitScoreBall()
	{
		if (!CheckNullException())
			return false;
		if (castSkill.IsAwakeningSkill)
			return false;
		if (GameStage.instance.stageType == GameStageType.PVP || GameStage.instance.stageType == GameStageType.ArcadeDungeon || GameStage.instance.stageType == GameStageType.DimensionBreak)
			return false;
		return owner is Player && attackType == SkillAttackType.Normal;
	}

	/// <summary>
	/// Expected parameters are [0] the target tile (required), [1] a Skill (null falls back to the
	/// current skill), [2] a SkillAttackType, and [3] the intimacy coop flag, used only with
	/// CoOperative. With zero or more than four parameters, parsing is skipped.
	/// </summary>
	public override void Awake(params object[] parameters)
	{
		// When the null check fails, the state exits and any battle info set through
		// SetCurrentBattleInfo is removed from BattleManager.
		if (!CheckNullException())
		{
			Exit();

			if (null != _currentBattleInfo)
				BattleManager.instance.RemoveBattleInfo(_currentBattleInfo);
			return;
		}

		if (null != parameters && parameters.Length >= 1 && parameters.Length <= 4)
		{
			castTargetTile = parameters[0] as GameMapTile;
			if (null == castTargetTile)
			{
				Exit();
				return;
			}
			castTarget = castTargetTile.character;
			// Guild raid monsters get their effect scale from their own size; see reEffectScale.
			if (GameStage.instance.stageType == GameStageType.GuildRaidDungeon && owner.characterType == CharacterType.Monster)
			{
				IsReScaleEffect = true;
				reEffectScale = owner.transform.localScale.x/17f;
			}

			//skill
			if (parameters.Length >= 2)
			{
				castSkill = parameters[1] as Skill;
				if (null == castSkill)
					castSkill = owner.skills.currentSkill;
			}
			else
				castSkill = owner.skills.currentSkill;

			//attack type
			if (parameters.Length >= 3)
			{
				// This is an unboxing cast, so parameters[2] must be a boxed SkillAttackType or an
				// InvalidCastException is thrown.
				attackType = (SkillAttackType)parameters[2];
				if (attackType == SkillAttackType.CoOperative && parameters.Length == 4)
				{
					// Unboxed the same way, so parameters[3] must be a bool. Each coop play also
					// counts toward the owner's PerDoCoopPlay condition.
					isIntimacyCoop = (bool)parameters[3];

					owner.effects.IncreaseConditionCount(EffectConditionType.PerDoCoopPlay, 1);
				}
			}
			else
			{
				// With fewer than three parameters the attack counts as Normal, and the owner is
				// told that no non-default skill was used.
				attackType = SkillAttackType.Normal;
				owner.OnNotUseSkillDefault();
			}
			// BattleManager learns of the attack before the vfx lookup and before base.Awake run.
			BattleManager.instance.OnStartCharacterAttack(owner, attackType);
		}
		
		if (null != owner.assets.template)
		{
			// A null vfx means PrepareAttack applies damage directly, and Attack mode fires no
			// frame callbacks.
			vfx = owner.assets.template.GetVfxInfoWithAnimation(animationType);
			if (null != vfx)
				extraAnimationTime = vfx.extraAniTime;
			
			// Eye blinking is turned off for the attack; OnEndFrame turns it back on.
			owner.assets.template.AutoEyeBlink(false);
		}
		
		orgLocalScale = ownerGo.transform.localScale;

		base.Awake(parameters);
	}

	/// <summary>
	/// Each early return here also skips the cast. In that case csi.cpInfos keeps whatever it
	/// already held and CheckDoubleAttack does not run.
	/// </summary>
	public override void Start()
	{
		if (!CheckNullException())
			return;
		
		base.Start();

		// The owner's own VFXs are hidden for the attack; OnEndFrame shows them again.
		owner.assets.ShowAllVFXs(false);

		if (SkillAttackType.CoOperative != attackType)
		{
			// If GUIManager is missing for a non-coop attack, the rest of Start, including the
			// cast, is skipped.
			if (null == GUIManager.instance)
				return;
			GUIManager.instance.uiGameGUI.UIAsBattle();

			if (SkillAttackType.Normal == attackType)
				GUIManager.instance.uiGameGUI.PlayCoopWithBattle();
		}


		if (null == castTargetTile)
			return;
		if (null == castTargetTile.character || castTargetTile.character.DropOut)
			return;

		//set look dir
		owner.assets.LookAt(castTargetTile);
		
		if (null == BattleManager.instance)
			return;
		// The main target is registered here; CheckCpInfoData registers every valid target again
		// later.
		if (null != _currentBattleInfo)
		{
			_currentBattleInfo.RegisterTargetMember(castTargetTile.character);
		}

		//스킬피해예상
		if (attackType == SkillAttackType.Passive || attackType == SkillAttackType.Counter || attackType == SkillAttackType.PassiveNotAttack)
		{
			// For passive and counter attacks, old marks are cleared and new cast marks are drawn.
			// They start from the owner's tile when the skill casts from its owner, otherwise from
			// the target's tile.
			owner.UnsetGameObjectMarks(true);
			owner.SetCastMarks(castTargetTile.character, castSkill.IsCastFromOwner() ? owner.assets.tile : castTargetTile.character.assets.tile, true, false, castSkill);
		}
			

		if (SkillAttackType.Normal == attackType)
		{
			// Stays false whenever vfx is null, so a Normal attack without vfx always takes the
			// skill-direct camera path.
			IsEffectCameraAction = null == vfx ? false : EffectManager.HasCameraAction(vfx.castPrefebName);

			if (null == GameCamera.instance)
				return;
			if (IsEffectCameraAction)
			{
				GameCamera.instance.SkillEffectHasCameraAction(true);
				GameCamera.MoveToBetween(owner.assets.tile, castTargetTile, 0.15f);
			}
			else
			{
				GameCamera.instance.SkillEffectHasCameraAction(false);
				// The last argument to MoveToBetween is the negation of this result, so a skill
				// that begins its own direct passes false.
				bool isSkillDirect = GameCamera.instance.BeginSkillDircect(castSkill.data.skillId);

				GameCamera.MoveToBetween(owner.assets.tile, castTargetTile, 0.15f, 0f, isSkillDirect ? false : true);
			}
		}
		else if ( GameStage.instance.stageType == GameStageType.WorldBoss && owner.gametag.IsContainName("boss") )
		{
			// Applies only to non-Normal attacks by a boss-tagged owner on a WorldBoss stage: the
			// camera centres on the target tile instead.
			GameCamera.MoveTo(castTargetTile, 0.15f);
		}

		//cast
		bool isCheckAuto = SkillAttackType.Normal == attackType || attackType == SkillAttackType.Passive || attackType == SkillAttackType.PassiveNotAttack;
		// The auto check is requested only for Normal, Passive and PassiveNotAttack attacks.
		bool castResult = owner.skills.Cast(castSkill, isCheckAuto);
		if (castResult)
		{
			// CalculateCastPower fills the list of CastPowerInfo entries. Each entry pairs the
			// caster with a target and holds that target's EffectPowerInfo list.
			owner.stats.csi.cpInfos = GameRule.CalculateCastPower(owner, owner.assets.tile, castSkill, castTargetTile.character, attackType, isIntimacyCoop);
		}
		else
		{
			// On a failed cast, the castability check runs again with a log object so the reason
			// reaches the server. The active list is then emptied, so later frame callbacks loop
			// over nothing.
			GameLogObject castLog = new GameLogObject();
			castSkill.IsCastable(isCheckAuto, true, castLog);
			string body = string.Format("AttackState.Start() Exception! castResult == false!! castResult : {0}, castLog : {1} ", castResult, castLog);

			if (null != LogReporter.instance)
				LogReporter.instance.SendLogToServer("AttackState.Start() Exception!", body, LogType.Exception);

			owner.stats.csi.cpInfos = new List<CastPowerInfo>();

			return;
		}

		// A null result after a successful cast is handled the same way: logged, replaced by an
		// empty list, and the double-attack split is skipped.
		if (null == owner.stats.csi.cpInfos)
		{
			GameLogObject castLog = new GameLogObject();
			castSkill.IsCastable(isCheckAuto, true, castLog);
			
			string body = string.Format("AttackState.Start() Exception! owner.stats.csi.cpInfos == null. castResult : {0}, castLog : {1} ", castResult, castLog);

			if (null != LogReporter.instance)
				LogReporter.instance.SendLogToServer("AttackState.Start() Exception!", body, LogType.Exception);

			owner.stats.csi.cpInfos = new List<CastPowerInfo>();

			return;
		}

		// The order matters: CheckDoubleAttack may swap the active list for the repeat-only list,
		// and CheckCpInfoData then processes whichever list is active.
		CheckDoubleAttack();
		CheckCpInfoData();
	}

	/// <summary>
	/// For each CastPowerInfo, this moves the first isDoubleAttack entry into a new CastPowerInfo
	/// with the same caster, skill and target. For example, effects [A double, B] leave [B] in the
	/// original list and put [A] in the repeat list. The first pass then applies A, and
	/// PrepareDoubleAttack applies B.
	/// </summary>
	void CheckDoubleAttack()
	{
		// The same list object as csi.cpInfos, so removing entries below changes the CastPowerInfo
		// objects the cast produced.
		cpInfosOrigin = owner.stats.csi.cpInfos;
		List<CastPowerInfo> repeatCpInfos = null;

		for (int cpInfo = 0; cpInfo < cpInfosOrigin.Count; ++cpInfo)
		{
			CastPowerInfo powerInfo = cpInfosOrigin [cpInfo];
			if (powerInfo == null)
				continue;

			CastPowerInfo repeatCpInfo = null;
			EffectPowerInfo repeatEpInfo = null;

			for (int epIndex = 0; epIndex < powerInfo.epInfos.Count; ++epIndex)
			{

				EffectPowerInfo powerInfoInfo = powerInfo.epInfos [epIndex];
				if (powerInfoInfo == null)
					continue;

				if (repeatEpInfo == null && powerInfoInfo.isDoubleAttack)
				{

					if (repeatCpInfo == null)
					{
						repeatCpInfo = new CastPowerInfo(powerInfo.caster, powerInfo.castSkill, powerInfo.target, powerInfo.selectedTarget, false, powerInfo.attackType);
					}

					repeatCpInfo.Add(powerInfoInfo);
					repeatEpInfo = powerInfoInfo;
				}
			}

			// 중복 방지용. Add를 하고 시행중인 List에서 바로 삭제하면 for문을 돌때 epInfo가 1개인 경우 계산에 혼동이 생김
			if (repeatEpInfo != null)
			{
				powerInfo.epInfos.Remove(repeatEpInfo);
			}
			// ===== repeatAttack용 CastPowerInfo에 넣는 작업
			if (repeatCpInfo != null && repeatCpInfo.epInfos.Count > 0)
			{
				if (repeatCpInfos == null)
				{
					repeatCpInfos = new List<CastPowerInfo>();
				}
				repeatCpInfos.Add(repeatCpInfo);
			}
		}
			

		// When anything was split off, the repeat list becomes active first and a repeat is
		// flagged. Otherwise the original list stays active and cpInfosOrigin is cleared, so
		// PrepareDoubleAttack would return at once.
		if (repeatCpInfos != null && repeatCpInfos.Count > 0)
		{
			owner.stats.csi.cpInfos = repeatCpInfos;
			repeatCount = 1;
		}
		else
		{
			owner.stats.csi.cpInfos = cpInfosOrigin;
			cpInfosOrigin = null;
		}
	}

	/// <summary>
	/// Runs once per pass, from Start and from PrepareDoubleAttack. It skips destroyed, dropped-out
	/// or incomplete entries, puts each valid target's AI into battle mode and registers it. It
	/// then applies charge removal and rush movement for effects that hit. Finally the caster is
	/// registered with the collected targets.
	/// </summary>
	void CheckCpInfoData()
	{
		List<Character> characterList = new List<Character>();
		
		for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
		{
			CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

			if (null == cpInfo ||
				null == cpInfo.target ||
				cpInfo.target.Destroyed ||
				null == cpInfo.target.gameObject ||
				null == cpInfo.target.effects ||
				null == cpInfo.caster ||
				cpInfo.caster.Destroyed ||
				null == cpInfo.caster.gameObject)
				continue;
			if (cpInfo.target.DropOut || cpInfo.caster.DropOut)
				continue;
			
			owner.stats.csi.cpInfos[i].target.ai.aistatemode = AIStateMode.Battle;
			characterList.Add(cpInfo.target);

			if (null != _currentBattleInfo)
			{
				_currentBattleInfo.RegisterTargetMember(cpInfo.target);
			}

			for (int j = 0; j < cpInfo.epInfos.Count; ++j)
			{
				EffectPowerInfo epInfo = cpInfo.epInfos[j];
				if (null == epInfo)
					continue;

				// The lookup happens before the isHited check, so epInfo.index must be a valid
				// index into castSkill.effectData even for misses.
				SkillEffectTable se = castSkill.effectData[epInfo.index];

				if (!epInfo.isHited)
					continue;
				if (null == se)
					continue;

				if (se.IsEqual(SkillEffectType.Dec_Charge))
				{
					// Inc_Charge buffs on the target are removed, and the removal effect plays
					// only if at least one was taken off.
					int removedCharge = cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Inc_Charge, StatusEffectContainerType.Buff);
					if (0 < removedCharge)
						EffectManager.PlayEffect(EffectId.RemoveCharge, cpInfo.target.gameObject, true);
				}

				else if (se.IsEqual(SkillEffectType.Eff_168)) //격돌
				{
					// Same as Dec_Charge, but it removes Eff_130 buffs matching the effect's
					// preconValue2.
					int removedCharge = cpInfo.target.effects.RemoveEffectWithSkillEffectType(SkillEffectType.Eff_130, se.preconValue2, StatusEffectContainerType.Buff);
					if (0 < removedCharge)
						EffectManager.PlayEffect(EffectId.RemoveCharge, cpInfo.target.gameObject, true);
				}

				else if (se.IsEqual(SkillEffectType.Eff_120))
				{
					GameMapTile orgTile = cpInfo.caster.assets.tile;
					GameMapTile dstTile = GameStage.instance.GetSkillMoveDestTile(cpInfo.caster, cpInfo.caster, castSkill, castTargetTile, SkillMoveType.Rush, castSkill.data.range);
					// The caster moves only when the rush destination differs from its tile. It is
					// reassigned to the new tile and re-centred there before the move action
					// starts from the old tile.
					if (dstTile != orgTile)
					{
						cpInfo.caster.assets.tile = dstTile;
						cpInfo.caster.transform.localPosition = Vector3.zero;
						cpInfo.caster.assets.ResetPositionOnTile();

						cpInfo.caster.BeginSkillMoveAction(orgTile, dstTile, SkillMoveType.Rush);
					}
				}
			}
		}
		
		if (null != _currentBattleInfo)
		{
			// castTargetTile.character is read again here and may differ from the target captured
			// in Awake.
			_currentBattleInfo.RegisterCaster(owner, castTargetTile.character, characterList);
		}

		characterList.Clear();
	}
	
	/// <summary>
	/// Reached from OnUpdateFrame when the mode becomes Attack, and again from PrepareDoubleAttack
	/// for the repeat pass.
	/// </summary>
	public virtual void PrepareAttack()
	{
		if (DoesEmitScoreBall())
		{
			StrategyInfoGUI strategyInfoGui = GUIManager.instance.GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI;
			strategyInfoGui.EmitScoreBall();
		}

		// play vfx, sound
		if (null != vfx)
		{
			// With graphic quality 0, no cast effect is spawned, but the cast sound still plays.
			if (GameConfig.instance.optionGraphicQuality != 0)
			{
				if (IsEffectCameraAction)
				{

					GameObject goSkill = EffectManager.PlayEffect(vfx.castPrefebName, ownerGo);
					CameraActionBySkill cameraAction = goSkill.GetComponent<CameraActionBySkill>();
					// The camera action starts from the owner's tile at the current camera ortho
					// size.
					cameraAction.PlayActionDirecting(0, owner.assets.tile, GameCamera.instance.orthoSize);
				}
				else if (IsReScaleEffect)
				{
					EffectManager.PlayEffect(vfx.castPrefebName, ownerGo, true, true, reEffectScale);
				}
				else
				{
					EffectManager.PlayEffect(vfx.castPrefebName, ownerGo);
				}
			}
			
			SoundManager.PlayEffect(vfx.castSound, ownerGo);
		}

		// If damage is not applied by animation event, take the following code that apply damage.
		if (null == vfx || null == animationState)
			OnDamageNumberFrame(0, 1);

		// increase lord gauge whenever use skill.
		AddLordGauge();

		// Runs on every pass, including the repeat pass of a double attack.
		SpeakMonsterManager.instance.CheckSpeakWhenAttackSelf(owner);
	}

	/// <summary>
	/// Each mode sets the next one. A Player's non-coop attack on a target for which all strategies
	/// are active goes 0, 1, 2, then Attack. Every other attack goes straight from 0 to Attack. In
	/// both cases PrepareAttack is called exactly once on the way in.
	/// </summary>
	protected override void OnUpdateFrame()
	{
		if (!CheckNullException())
			return;
		
		base.OnUpdateFrame();

		if (AttackStateMode.PrepareDirection0 == attackStateMode)
		{
			// Fetched before the target checks; it is used only when the all-strategies directing
			// starts.
			StrategyInfoGUI strategyInfoGui = GUIManager.instance.GetWindow(WindowType.StrategyInfoGUI) as StrategyInfoGUI;

			if (null == castTargetTile || null == castTargetTile.character)
				return;
			if (castTargetTile.character.DropOut)
				return;

			if (GameRule.IsEnableAllStrategies(owner, castTargetTile.character) && SkillAttackType.CoOperative != attackType && owner is Player)
			{
				// Time is frozen for the directing; it is restored from GameConfig when
				// PrepareDirection2 ends.
				Time.timeScale = 0f;
				attackStateMode = AttackStateMode.PrepareDirection1;

				if (0 != GameConfig.instance.optionGraphicQuality)
					EffectManager.PlayEffect(EffectId.AllStrategiesEffect, ownerGo);
				strategyInfoGui.PlayAllStragegiesGUIEffect();
			}
			else
			{
				attackStateMode = AttackStateMode.Attack;
				PrepareAttack();
			}
		}
		else if (AttackStateMode.PrepareDirection1 == attackStateMode)
		{
			// This mode lasts one update and only resets the timer used by PrepareDirection2.
			accumTime = 0f;

			attackStateMode = AttackStateMode.PrepareDirection2;
		}
		else if (AttackStateMode.PrepareDirection2 == attackStateMode)
		{
			// The time scale is forced to 0 again every update, and the timer uses unscaled delta.
			// For example, a curve value of 1.2 at the current time draws the owner at 1.2 times
			// its original scale.
			Time.timeScale = 0f;
			accumTime += Time.unscaledDeltaTime;
			ownerGo.transform.localScale = orgLocalScale * ResourceManager.instance.allStrategiesDirectingParams.aniCurve.Evaluate(accumTime);

			if (accumTime >= ResourceManager.instance.allStrategiesDirectingParams.endTime)
			{
				attackStateMode = AttackStateMode.Attack;

				// Time scale, timer and scale are all restored before the attack starts.
				Time.timeScale = GameConfig.instance.timeScale;
				accumTime = 0f;
				ownerGo.transform.localScale = orgLocalScale;

				// attack!!
				PrepareAttack();
			}
		}
		else if (AttackStateMode.Attack == attackStateMode)
		{
			if (null == castTargetTile || null == castTargetTile.character)
				return;
			if (castTargetTile.character.DropOut)
				return;
			
			// With no vfx frames, Attack mode does nothing per update. Damage then comes from
			// PrepareAttack when vfx or animationState is null, and otherwise from the flush in
			// OnEndFrame.
			if (null == vfx || null == vfx.vfxFrames || vfx.vfxFrames.Length <= 0)
				return;

			ProcessAttack();
		}
	}

	/// <summary>
	/// On each track, every consecutive entry whose frame has been reached is fired in one update.
	/// For example, with hit frames [5, 8, 20], index 0 and currentFrame 10, entries 0 and 1 fire
	/// and the index becomes 2. Entries fire in array order, so one listed after a later frame
	/// waits until that later frame is reached.
	/// </summary>
	protected void ProcessAttack()
	{
		//이펙트 프레임
		if (castVoiceIndex < vfx.castVoices.Length &&
			currentFrame >= vfx.castVoiceFrames[castVoiceIndex])
		{
			OnCastVoiceFrame(castVoiceIndex++);
		}

		if (hitFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames[hitFrameIndex].hitFrame)
		{
			int currentFrameToProcess = 1;

			for (int i = hitFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
			{
				if (currentFrame < vfx.vfxFrames[i].hitFrame)
					break;
				else
					++currentFrameToProcess;
			}

			while (currentFrameToProcess-- > 0)
			{
				OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
			}
		}

		//데미지 프레임
		if (damageFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames[damageFrameIndex].damageFrame)
		{
			int currentFrameToProcess = 1;

			for (int i = damageFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
			{
				if (currentFrame < vfx.vfxFrames[i].damageFrame)
					break;
				else
					++currentFrameToProcess;
			}
			
			while (currentFrameToProcess-- > 0)
			{
				OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
			}
		}

		//데미지 넘버 프레임
		if (damageNumberFrameIndex < vfx.vfxFrames.Length &&
			currentFrame >= vfx.vfxFrames[damageNumberFrameIndex].damageNumberFrame)
		{
			int currentFrameToProcess = 1;
			
			for (int i = damageNumberFrameIndex + 1; i < vfx.vfxFrames.Length; ++i)
			{
				if (currentFrame < vfx.vfxFrames[i].damageNumberFrame)
					break;
				else
					++currentFrameToProcess;
			}

			while (currentFrameToProcess-- > 0)
			{
				OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
			}
		}
	}
	
	/// <summary>
	/// Any frames the animation skipped are fired here, but only when animationState exists. The
	/// state then either starts the repeat pass or finishes: it ends skill moves, reports
	/// completion, restores the UI and exits.
	/// </summary>
	protected override void OnEndFrame()
	{
		if (!CheckNullException())
			return;
		
		base.OnEndFrame();

		if (null != vfx && null != vfx.vfxFrames && null != animationState)
		{
			if (hitFrameIndex < vfx.vfxFrames.Length)
			{
				while (hitFrameIndex < vfx.vfxFrames.Length)
				{
					OnHitFrame(hitFrameIndex++, vfx.vfxFrames.Length);
				}
			}

			if (damageFrameIndex < vfx.vfxFrames.Length)
			{
				while (damageFrameIndex < vfx.vfxFrames.Length)
				{

					OnDamageFrame(damageFrameIndex++, vfx.vfxFrames.Length);
				}
			}

			if (damageNumberFrameIndex < vfx.vfxFrames.Length)
			{
				while (damageNumberFrameIndex < vfx.vfxFrames.Length)
				{
					OnDamageNumberFrame(damageNumberFrameIndex++, vfx.vfxFrames.Length);
				}
			}
		}

		// The repeat pass returns before completion. The next OnEndFrame finishes normally because
		// repeatCount is now 0.
		if (EnableDoubleAttack())
		{
			PrepareDoubleAttack();
			return;
		}

		// Skill move actions started by hit effects are closed: Eff_119 ends the caster's move,
		// while Eff_121 and Eff_122 end the target's.
		for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
		{
			CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

			if (null == cpInfo ||
				null == cpInfo.target ||
				null == cpInfo.target.gameObject ||
				null == cpInfo.target.effects ||
				null == cpInfo.caster ||
				null == cpInfo.caster.gameObject)
				continue;
			if (cpInfo.target.DropOut || cpInfo.caster.DropOut)
				continue;

			for (int j = 0; j < cpInfo.epInfos.Count; ++j)
			{
				EffectPowerInfo epInfo = cpInfo.epInfos[j];
				SkillEffectTable se = castSkill.effectData[epInfo.index];

				if (!epInfo.isHited)
					continue;
				
				if (se.IsEqual(SkillEffectType.Eff_119))
				{
					cpInfo.caster.EndSkillMoveAction(true);
				}
				else if (se.IsEqual(SkillEffectType.Eff_121) || //돌진공격
					se.IsEqual(SkillEffectType.Eff_122)) //의자던지기
				{
					cpInfo.target.EndSkillMoveAction(true);
				}
			}
		}

		BattleManager.instance.OnCompleteCharacterAttack(_currentBattleInfo, owner, attackType);

		owner.assets.ShowAllVFXs(true);

		if (SkillAttackType.CoOperative != attackType)
		{
			GUIManager.instance.uiGameGUI.ShowUIAsBattle();
		}

		if (null != owner.assets.template)
		{
			owner.assets.template.AutoEyeBlink(true);
		}

		// Whether the owner died during its own attack is decided before Exit. A dying state
		// suppresses it, and the condition is checked again after Exit before MoribundState is
		// pushed.
		bool isDead = false;
		if (owner.stats.IsDead())
		{
			isDead = true;

			if (GameRule.HasDyingState(owner))
				isDead = false;
		}

		GameCamera.instance.SkillEffectHasCameraAction(false);

		if (SkillAttackType.Normal == attackType && null != castSkill)
		{
			// Only Normal attacks record the skill as the owner's last active skill.
			owner.SetLastActiveSkill(castSkill);
		}

		Exit();

		if (isDead && !GameRule.HasDyingState(owner))
		{
			owner.states.PushAsNextAttackStateWithoutSameState<MoribundState>(null, false, DamageType.Normal);
		}
	}

	/// <summary>
	/// The voice, damage and damage-number indices are reset and the animation restarts. The cast
	/// effects replay while the repeat list is still active, and only then does the remaining list
	/// become active and go through CheckCpInfoData.
	/// </summary>
	void PrepareDoubleAttack()
	{
		repeatCount = 0;
		if (null == cpInfosOrigin)
			return;

		attackStateMode = AttackStateMode.Attack;

		castVoiceIndex = 0;
		damageFrameIndex = 0;
		damageNumberFrameIndex = 0;
		ResetAnimationFrame();
		PlayAnimation(animationType, wrapMode);
		
		PrepareAttack();
		// A buff title naming the Eff_154 effect is shown over the owner.
		GUIManager.instance.uiGameGUI.AddBuffTitle(true, StringTableManager.GetString(SkillEffectType.Eff_154), -1, owner);

		owner.stats.csi.cpInfos = cpInfosOrigin;
		CheckCpInfoData();
	}

	bool EnableDoubleAttack()
	{
		// A repeat runs only for Normal attacks, even though CheckDoubleAttack flags one for any
		// attack type.
		return repeatCount > 0 && SkillAttackType.Normal == attackType;
	}

	void OnCastVoiceFrame(int currentFrameNo)
	{
		if (SkillAttackType.CoOperative != attackType)
		{
			if (null == vfx)
				return;
			
			// Non-coop voices always play, except counter-attack voices, which play only when the
			// speak option is 0. Coop attacks play a coop voice for Player or PVPMonster owners
			// instead.
			if ((attackType != SkillAttackType.Counter) || 
				(GameConfig.instance.optoinSoundSpeak == 0))
				SoundManager.PlayEffect(vfx.castVoices[currentFrameNo], ownerGo);
		}
		else if (SkillAttackType.CoOperative == attackType)
		{
			if (owner is Player || owner is PVPMonster)
			{
				JPVoiceTableManager.instance.PlayJPVoice(owner.data.id, JPVoiceType.Coop);
			}
		}
	}
	
	/// <summary>
	/// Spawns the entry's projectile effect on the owner when graphic quality is not 0; its sound
	/// plays in every case.
	/// </summary>
	void OnHitFrame(int currentFrameNo, int maxFrameNum)
	{
		if (!CheckNullException())
			return;
		if (null == vfx)
			return;
		if (null == vfx.vfxFrames[currentFrameNo])
			return;

		if (0 != GameConfig.instance.optionGraphicQuality)
			EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectilePrefab, ownerGo);

		SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].projectileSound, ownerGo);
	}

	void OnDamageFrame(int currentFrameNo, int maxFrameNum)
	{
		if (!CheckNullException())
			return;
		if (null == vfx)
			return;
		if (null == vfx.vfxFrames[currentFrameNo])
			return;

		// At normal quality, the damage effect plays only on the main target. At quality 0, a
		// generic low-quality effect plays on every valid target instead: suffix _02 when the
		// skill targets allies, _01 otherwise.
		if (0 != GameConfig.instance.optionGraphicQuality)
		{
			if (null == castTargetTile)
				return;
			if (null == castTargetTile.character)
				return;
			if (null == castTargetTile.character.gameObject)
				return;
			if (castTargetTile.character.DropOut)
				return;
			
			if (IsReScaleEffect)
			{
				EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damagePrefab, castTargetTile.character.gameObject, true, true, reEffectScale);
			}
			else
			{
				EffectManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damagePrefab, castTargetTile.character.gameObject);
			}
		}
		else
		{
			string effectId = "Common_Skill_Low" + (castSkill.IsTargetTypeAlly() ? "_02" : "_01");

			for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
			{
				CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

				if (null == cpInfo ||
					null == cpInfo.target ||
					null == cpInfo.target.gameObject ||
					null == cpInfo.target.effects ||
                    null == cpInfo.caster ||
                    null == cpInfo.caster.gameObject)
					continue;
				if (cpInfo.target.DropOut || cpInfo.caster.DropOut)
					continue;

				EffectManager.PlayEffect(effectId, cpInfo.target.gameObject);
			}
		}
	}

	/// <summary>
	/// Applies the skill to the main target for one damage-number step, passing the step and total
	/// count to TakeSkill. PrepareAttack calls it with (0, 1) when there are no animation-driven
	/// frames. Step 0 also triggers FirstDamage, once per pass.
	/// </summary>
	void OnDamageNumberFrame(int currentFrameNo, int maxFrameNum)
	{
		if (!CheckNullException())
			return;

		Character castee = castTargetTile.character;
		if (null == castee)
			return;
		if (castee.DropOut)
			return;
		if (castee.Destroyed)
			return;
		if (null == castee.gameObject)
			return;

		if (currentFrameNo == 0)
			FirstDamage();

		if (null != vfx && null != vfx.vfxFrames && vfx.vfxFrames.Length > currentFrameNo)
			SoundManager.PlayEffect(vfx.vfxFrames[currentFrameNo].damageSound, castee.gameObject);

		castee.TakeSkill(owner, castSkill, castTargetTile, owner.stats.csi.cpInfos, StatusEffectContainerType.BuffAndDebuff, currentFrameNo, maxFrameNum, attackType == SkillAttackType.CoOperative, isIntimacyCoop);

		if (castee.IsThereGonnaDyingCreatureByTakenSkill(owner.stats.csi.cpInfos))
		{
			// When the taken skill is going to kill something, a 0.2 end-turn delay is set.
			Character.endTurnDelay = 0.2f;
		}


		// Notices appear only on the first step of a non-coop attack: against crystal-tagged
		// objects in WorldBoss stages, or against the current defense target in Defense stages.
		if ( IsShowAble_UnderAttackNotice(GameStageType.WorldBoss, currentFrameNo, castee, "crystal") )
			ShowUnderAttackNotice(castee);
		else if (GameStage.instance.stageType == GameStageType.Defense &&
			currentFrameNo == 0 &&
			SkillAttackType.CoOperative != attackType &&
			null != castee.gametag &&
			castee.gametag.IsEqualTagName(DungeonDefenseManager.instance.currentTargetTag))
		{
			MapObject mapObject = castee as MapObject;
			if (null != mapObject && !mapObject.Destroyed && null != mapObject.odata && !string.IsNullOrEmpty(mapObject.odata.objectName))
			{
				GameGUI gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
				if (null != gameGui)
				{
					string attackerName = null != owner ? owner.creatureName : string.Empty;
					string ownerName = mapObject.odata.objectName;
					gameGui.ShowUnderAttackNotice(attackerName, ownerName);
				}
			}
		}
	}

	/// <summary>
	/// Requires castee.gametag to be non-null before the tag is compared.
	/// </summary>
	bool IsShowAble_UnderAttackNotice(GameStageType stageType, int currentFrameNo, Character castee, string tag)
	{
		return GameStage.instance.stageType == stageType &&
				currentFrameNo == 0 &&
				SkillAttackType.CoOperative != attackType &&
				null != castee.gametag &&
				castee.gametag.IsEqualTagName(tag);
	}

	void ShowUnderAttackNotice(Character castee)
	{
		MapObject mapObject = castee as MapObject;
		if (null != mapObject && !mapObject.Destroyed && null != mapObject.odata && !string.IsNullOrEmpty(mapObject.odata.objectName))
		{
			GameGUI gameGui = GUIManager.instance.GetWindow(WindowType.GameGUI) as GameGUI;
			if (null != gameGui)
			{
				string attackerName = null != owner ? owner.creatureName : string.Empty;
				string ownerName = mapObject.odata.objectName;
				gameGui.ShowUnderAttackNotice(attackerName, ownerName);
			}
		}
	}

	/// <summary>
	/// For Normal attacks, every hit on a valid target is counted and its camp decides enemy or
	/// ally. Speech lines play only while BattleManager.HitOnce is still unset. For example,
	/// hitting an enemy and an ally fires SkillHitToAnyone, SkillHitToEnermy, SkillHitToAlly and
	/// SkillHitToEnermyAndAlly.
	/// </summary>
	protected void FirstDamage()
	{
		bool hasTargetAlly = false, hasTargetEnermy = false, hasCriticalHit = false;


		if (attackType == SkillAttackType.Normal)
		{
			int takenCount = 0;
			for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
			{
				CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];

				if (null == cpInfo ||
					null == cpInfo.target ||
					cpInfo.target.Destroyed)
					continue;
				if (cpInfo.target.DropOut)
					continue;

				for (int j = 0; j < cpInfo.epInfos.Count; ++j)
				{
					if (!cpInfo.epInfos[j].isHited)
						continue;

					Character target = cpInfo.target;

					if (null == target)
						continue;
					if (null == target.gameObject)
						continue;

					if (null == target.camp)
						continue;
					if (target.DropOut)
						continue;

					++takenCount;

					bool doCastOtherTimingSkill = target.characterType == CharacterType.Player || target.characterType == CharacterType.Monster;
					if (doCastOtherTimingSkill)
					{
						if (target.camp.campType != owner.camp.campType)
						{
							hasTargetEnermy = true;

							if (!BattleManager.instance.HitOnce)
							{
                                if (target.characterType == CharacterType.Player)
                                {
                                    SpeakMonsterManager.instance.CheckSpeakWhenHitOtherPlayer(owner, target);
                                }
                                  
                                if (target.characterType == CharacterType.Monster)
                                {
                                    SpeakMonsterManager.instance.CheckSpeakWhenHitOtherMonster(owner, target);
                                }

                                SpeakMonsterManager.instance.CheckSpeakWhenHitSelf(target);

								BattleManager.instance.HitOnce = true;
							}
						}
						else
						{
							// The owner hitting itself counts as an ally hit only for skills
							// targeting the caster, the party or everyone.
							if (target == owner)
							{
								if (null != cpInfo && null != cpInfo.castSkill)
								{
									if (cpInfo.castSkill.IsEqualTargetType(SkillTargetType.Caster) || 
										cpInfo.castSkill.IsEqualTargetType(SkillTargetType.Party) || 
										cpInfo.castSkill.IsEqualTargetType(SkillTargetType.All))
										hasTargetAlly = true;
								}
							}
							else
							{
								hasTargetAlly = true;
							}
						}
					}

					if (cpInfo.epInfos[j].isCritical)
						hasCriticalHit = true;
				}
			}

			// The timing skills fire once per FirstDamage call, however many hits were counted.
			if (0 < takenCount)
			{
				owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToAnyone);
				owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToAnyone, 1);

				if (hasTargetEnermy)
				{
					owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToEnermy);
					owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToEnermy, 1);
				}	

				if (hasTargetAlly)
				{
					owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToAlly);
					owner.effects.IncreaseConditionCount(EffectConditionType.PerCastSkillToAlly, 1);
				}
				
				if (hasTargetEnermy && hasTargetAlly)
					owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitToEnermyAndAlly);

				if (hasCriticalHit)
					owner.CastOtherTimingSkill(owner.assets.tile, CastOtherSkillTiming.SkillHitCiritical);
			}
		}
		else if (attackType == SkillAttackType.CoOperative)
		{
			// Coop attacks only check for any critical hit and play speech lines before showing
			// the coop hit-frame UI.
			bool isCriticalAttack = false;
			for (int i = 0; i < owner.stats.csi.cpInfos.Count; ++i)
			{
				CastPowerInfo cpInfo = owner.stats.csi.cpInfos[i];
				for (int j = 0; j < cpInfo.epInfos.Count; ++j)
				{
					EffectPowerInfo epInfo = cpInfo.epInfos[j];
					if (epInfo.isHited && epInfo.isCritical)
						isCriticalAttack = true;

                    if (epInfo.isHited && !BattleManager.instance.HitOnce)
                    {
                        if (cpInfo.target.characterType == CharacterType.Player)
                        {
                            SpeakMonsterManager.instance.CheckSpeakWhenHitOtherPlayer(owner, cpInfo.target);
                        }

                        if (cpInfo.target.characterType == CharacterType.Monster)
                        {
                            SpeakMonsterManager.instance.CheckSpeakWhenHitOtherMonster(owner, cpInfo.target);
                        }

                        SpeakMonsterManager.instance.CheckSpeakWhenHitSelf(cpInfo.target);

                        BattleManager.instance.HitOnce = true;
                    }
				}
			}

			GUIManager.instance.uiGameGUI.ShowUIAsHITFrame(owner.data.id, isCriticalAttack);
		}
	}

	/// <summary>
	/// Adds lord gauge only for player-camp owners, outside Tutorial, ArcadeDungeon, PVP and
	/// no-lord dungeons, and only while the owner lacks a takable Eff_129.
	/// </summary>
	protected virtual void AddLordGauge()
	{
		if (GameStage.instance.stageType == GameStageType.Tutorial ||
            GameStage.instance.stageType == GameStageType.ArcadeDungeon ||
            GameStage.instance.stageType == GameStageType.PVP)
		{
			return;
		}

		if (MonsterFirstTurnManager.instance.IsNoLordSkillTypeDungion(DungeonManager.instance.curDungeonId))
		{
			return;
		}

		if (!GameStage.instance.playerCamp.IsMember(owner))
			return;
		
		if (null == castTargetTile.character)
			return;
		if (castTargetTile.character.DropOut)
			return;
		
		if (owner.effects.HasTakableEffect(SkillEffectType.Eff_129, StatusEffectContainerType.All))
			return;
		
		// Targeting an ally always adds 1.
		if (GameStage.instance.playerCamp.IsMember(castTargetTile.character))
		{
			LordUserManager.instance.AddLordGause(1, false);
		}
		else
		{
			// Against an enemy, one point is added for each advantage, plus one more in guild
			// raids with intimacy coop play. For example, job and direction advantage give 2, and
			// no advantage adds 0.
			int bonusPoint = 0;

			if (GameRule.CompareJobAdvantage(owner, castTargetTile.character) == BattleAdvantageType.Advantage)
				++bonusPoint;
			if (GameRule.CompareMovingTypeAdvantage(owner) == BattleAdvantageType.Advantage)
				++bonusPoint;
			if (GameRule.CompareAttackDirectionAdvantage(owner, castTargetTile.character) == BattleAdvantageType.Advantage)
				++bonusPoint;

			if (GameStageType.GuildRaidDungeon == GameStage.instance.stageType && owner.camp.IsIntimacyCoopPlay)
				++bonusPoint;

			LordUserManager.instance.AddLordGause(bonusPoint, false);
		}
	}
}
