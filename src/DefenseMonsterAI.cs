/*
 * Decides, from the owner's monster type, whether a defense monster first walks to a configured
 * map tile, attacks a tagged map object, or falls back to ordinary CharactersAI targeting. The
 * target tag and tile name come from the owner's spawn data. _isFindTargetTile starts false only
 * for the four moving types, and it stays false while MoveEnableToTile keeps running
 * AIStatePhaseFindTargetTile; during that time EnableUseSkillToTarget refuses every skill. After
 * the unit arrives, the tag-moving types and the direct tag/world-boss types attack through
 * AIStatePhaseFindAttackDefenseMonster, the with-tag types through AIStatePhaseFindAttackWithTag,
 * and the rest through the base class.
 */
using UnityEngine;

public class DefenseMonsterAI : CharactersAI
{
	private MonsterType monsterType;                    // 单位 AI 行为类型.
	private MapObject targetMapObject;              // 目标物件.
	/// <summary>
	/// False means the unit is still heading to targetTile; types without a target tile always hold
	/// true.
	/// </summary>
	private bool _isFindTargetTile;                 // AI 로직상, 지정한 타일로 이동을 구분하는 변수.
	private string targetTag = string.Empty;
	private string targetTile = string.Empty;

	public DefenseMonsterAI(Character owner)
		: base(owner)
	{
		targetTag = owner.specialspawn.aIStateDataType.moveToTargetTag;
		targetTile = owner.specialspawn.aIStateDataType.moveToTargetPosition;
		// The owner is cast directly to Monster, so it must be one.
		monsterType = ((Monster)owner).monsterAIType;

		if (IsTargetTile())
			_isFindTargetTile = false;
		else
			_isFindTargetTile = true;
	}

	//===========================================================================================================//
	//================================================= Common Control ==========================================//

	public bool isFindTargetTile
	{
		get { return _isFindTargetTile; }
		// Types that have no target tile ignore the assigned value and stay true, so they are
		// never held back waiting for a tile.
		set
		{
			if (IsTargetTile())
				_isFindTargetTile = value;
			else
				_isFindTargetTile = true;
		}
	}

	private bool IsTargetTile()
	{
		if (monsterType == MonsterType.DefenseMovingAttackTagMonster
		    || monsterType == MonsterType.DefenseMovingAttackOppositeMonster
		    || monsterType == MonsterType.DefenseMovingAttackTagBossMonster
		    || monsterType == MonsterType.DefenseMovingAttackOppositeBossMonster)
			return true;

		return false;
	}

	/// <summary>
	/// Tag-moving variants go on to attack a tagged map object after reaching the tile;
	/// opposite-moving variants switch to base targeting instead.
	/// </summary>
	private bool IsTargetObjectAfterTile()
	{
		if (monsterType == MonsterType.DefenseMovingAttackTagMonster
		    || monsterType == MonsterType.DefenseMovingAttackTagBossMonster)
			return true;

		return false;
	}

	/// <summary>
	/// Types that go for a map object straight away, with no tile to reach first.
	/// </summary>
	private bool IsTargetObject()
	{
		if (monsterType == MonsterType.DefenseAttackTagMonster
		    || monsterType == MonsterType.DefenseAttackTagBossMonster)
			return true;
		else if (monsterType == MonsterType.WorldBossRaidMonster
             || monsterType == MonsterType.WorldBossRaidPowerMonster
             || monsterType == MonsterType.WorldBossRaidBossMonster)
			return true;

		return false;
	}

	private bool IsCommonAIWithTag()
	{
		if (monsterType == MonsterType.DefenseAttackWithTagMonster
		    || monsterType == MonsterType.DefenseAttackWithTagBossMonastger)
			return true;

		return false;
	}

	/// <summary>
	/// Base cognition is checked first. Otherwise a unit still heading to its tile counts as aware
	/// only if the tile name resolves on the current map. An object-seeking type counts as aware
	/// only when a matching map object exists, and that object is cached in targetMapObject for
	/// EnableUseSkillToTarget.
	/// </summary>
	protected override bool PossibleCognitionRange(bool IsAllSkillAlly)
	{
		if (base.PossibleCognitionRange(IsAllSkillAlly) == true)
			return true;

		if (IsTargetTile() && isFindTargetTile == false)
		{
			if (GameStage.currentMap.GetMapTileOnTheMap(targetTile) == null)
				return false;

			return true;
		}
		else if (IsTargetObject() == true)
		{
			targetMapObject = FindTargetMapObject();

			if (targetMapObject == null)
				return false;

			return true;
		}

		return false;
	}

	/// <summary>
	/// With an empty tag the first entry of the map object camp is returned; otherwise the first
	/// whose gametag matches. Returns null when the camp is null or empty, or when nothing matches.
	/// </summary>
	private MapObject FindTargetMapObject()
	{
		Camp mapobjCamp = GameStage.instance.mapobjCamp;

		if (mapobjCamp != null && mapobjCamp.Count > 0)
		{
			if (string.IsNullOrEmpty(targetTag))
				return mapobjCamp[0] as MapObject;
			else
			{
				foreach (MapObject mapObject in mapobjCamp)
				{
					if (mapObject.gametag.IsEqualTagName(targetTag))
						return mapObject;
				}
			}
		}

		return null;
	}

	protected override void MoveEnableToTile()
	{
		if (IsMoveableByAIType() == false)
			return;

		if (IsTargetTile() && isFindTargetTile == false)
		{
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindTargetTile(targetTile));
			aiStatePhaseCtrl.Execute(this);

			// While the phase reports executed, the unit is still moving toward the tile, so the
			// flag stays false and the next call runs the phase again. Once the phase does not
			// execute, the field is set directly, bypassing the setter, and base movement runs in
			// this same call.
			if (aiStatePhaseCtrl.IsExecuted() == true)
				return;

			_isFindTargetTile = true;
			base.MoveEnableToTile();
		}
		else
			base.MoveEnableToTile();
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		// No skills are used until the target tile has been reached.
		if (IsTargetTile() && isFindTargetTile == false)
			return false;

		if (IsTargetObject() == true || (IsTargetTile() && isFindTargetTile == true && IsTargetObjectAfterTile() == true))
		{
			// Reuses the object cached by PossibleCognitionRange and searches again only when none
			// is cached.
			if (targetMapObject == null)
				targetMapObject = FindTargetMapObject();

			// With no map object left, normal base skill targeting takes over.
			if (targetMapObject == null)
				return base.EnableUseSkillToTarget(skillIdx, useportal);

			// The phase receives the whole camp and the tag, not targetMapObject; the cached
			// object only decides whether this branch runs.
			aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackDefenseMonster(skillIdx, randagrorate, owner.opponentCamp, GameStage.instance.mapobjCamp, useportal, targetTag));
			aiStatePhaseCtrl.Execute(this);

			// A phase that does not execute falls through to return false; the base is not tried
			// here.
			if (aiStatePhaseCtrl.IsExecuted() == true)
				return true;
		}
		else
		{
			// Opposite-moving types behave like ordinary monsters once they have arrived.
			if (IsTargetTile() && isFindTargetTile == true)
				return base.EnableUseSkillToTarget(skillIdx, useportal);

			// Only with-tag types try the tag-aware attack; any other type ends at return false.
			if (IsCommonAIWithTag() == true)
			{
				aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackWithTag(skillIdx, randagrorate, owner.opponentCamp, GameStage.instance.mapobjCamp, useportal, targetTag));
				aiStatePhaseCtrl.Execute(this);

				if (aiStatePhaseCtrl.IsExecuted() == true)
					return true;
			}
		}

		return false;
	}
}
