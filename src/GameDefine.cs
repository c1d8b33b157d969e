/*
 * Shared tag strings, timing constants and Converter, which maps movement tile types to damage
 * types and kill amounts to score types.
 */
using UnityEngine;
using Vectrosity;

public static class TagName
{
	public static readonly string Map = "map";
	public static readonly string MapEditingTile = "map_editing_tile";
	public static readonly string MapGameTile = "map_game_tile";
}

public class DirectionDefs
{
	public const float CameraMovingTimeAtStartTurn = 0.5f;
	public const float CameraMovingTimeAtStartTurnAfterReadyActionTimingSkill = 1.0f;
	public const float CameraMovingTimeAtDialog = 0.1f;

	public const float CoopPlayDelay = 0f;
	public const float TakeItemOnTile = 0.2f;
	public const float TakeSkillFromTile = 0.2f;
	public const float KillOpponent = 0.2f;
	public const float LevelDelay = 0.8f;

	public const float dummyDelay = 0.03f;

	public const float TurnChangingDelayAfterEndOfPassiveAttacks = 1f;

	public const float CounterAttackStartDelay = 0.5f;
}

public static class Converter
{
	public static DamageType ToDamageType( MovingType movingType )
	{
		// Only these six hazard tiles give tile damage. Land, Plain, Water, Swamp, Sky and any
		// other type give Normal.
		switch( movingType )
		{
			case MovingType.Glacier:		return DamageType.DamageOnGlacierTile;
			case MovingType.Thornbush:		return DamageType.DamageOnThornbushTile;
			case MovingType.Lava:			return DamageType.DamageOnLavaTile;
			case MovingType.Poison:			return DamageType.DamageOnPoisonTile;
			case MovingType.SuddenDeath:	return DamageType.DamageOnSuddenDeathTile;
			case MovingType.DeepWater:		return DamageType.DamageOnDeepwaterTile;
			default:						return DamageType.Normal;
		}
	}

	public static ScoreType ToScoreType( DamageAmountType amountType )
	{
		// Any amount other than OverKill or OneKill scores as NormalKill.
		switch(amountType)
		{
		case DamageAmountType.OverKill:	return ScoreType.OverKill;
		case DamageAmountType.OneKill:	return ScoreType.OneKill;
		default:						return ScoreType.NormalKill;
		}
	}
}
