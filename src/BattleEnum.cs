/// <summary>
/// Collects small battle and board-post enums. Most are implicitly numbered from zero, so each
/// enum's default is its first member. A few set explicit or negative values so that the sign
/// carries meaning, and several end in a Count or Max member that equals the number of real
/// entries.
/// </summary>
public enum AwakeningAttackEndEffectType
{
	None,
	BlackOut,
	WhiteOut
}

public enum Axis : byte
{
	X,
	Y,
	Z
}

public enum BannerPlace : int
{
	Title,
	Lobby,
	Contact,
	/// <summary>
	/// Count is 3, the number of real places; None is put after it at 4, outside that range.
	/// </summary>
	Count,
	None,
}

public enum BaseTabTag
{
	BASETABTAGS_NEW,
	BASETABTAGS_EVENT,
	BASETABTAGS_MAX
}

public enum BattleAdvantageKind
{
	MovingBonus,
	DamageRateBonus,
	Damaged,
	Normal
}

public enum BattleAdvantageType
{
	/// <summary>
	/// Disadvantage, Normal and Advantage are -1, 0 and 1, so the sign gives the direction and the
	/// default is Normal.
	/// </summary>
	Disadvantage = -1,
	Normal,
	Advantage,
}

public enum BattleReserveExitState : byte
{
	None,
	InstantlyMenuExit,
	MenuExit,
	MissionFail,
	MissionSuccess
}

public enum BattleStanceType
{
	Normal,
	Defense,
	/// <summary>
	/// Max is 2, the count of stances.
	/// </summary>
	Max
}

public enum BattleStatusLabelType
{
	HonorStamina,
	Count,
	Fractional,
	DateTime,
	Restartable,
	Max
}

/// <summary>
/// The 35 message keys run from 0 to 34 in declaration order.
/// </summary>
public enum BattleString
{
	ConfirmEndTurn,
	TakeSkillFromTile,
	AutoPlayStart,
	AutoPlayEnd,
	AlramLastTurn,
	LackMana,
	LackHp,
	CantAutoPlay,
	CantAutoPlayInSubMissionDungeon,
	OnlyAutoPlayInPVP,
	CantMenuButtonsInTutorialMap,
	CantTopMenuButtonOnLordSkill,
	CantLordSkillOnAutoPlay,
	ReserveLordSkillOnAutoPlay,
	CancelLordSkillOnAutoPlay,
	ReserveTagCharacter,
	CancelReserveTagCharacter,
	RevivalCharacter,
	TurnOverMissionFail,
	ChangePreSpawnCharacter,
	ChangeMercenaryAfterEndTurn,
	CannotUsePortalTileBlock,
	CannotUsePortalLinkedBlock,
	CancelMercenaryPreCharacterRespawn,
	TutorialSkipContents,
	TutorialButtonTitle,
	TutorialDetailBox,
	NoTileLordCharacterSpawnTile,
	TurnOverMissionAllAlive,
	TurnOverMissionOneAlive,
	ReserveGuildSkillOnAutoPlay,
	CancelGuildSkillOnAutoPlay,
	AwakeningSkillDisableRemainTurn,
	AwakeningSkillDisableUsed,
	NeedMoreMembers
}

public enum BoardLike
{
	Like,
	Wrong,
	Ads,
	Slang
}

public enum BoardNetworkEventType
{
	ReadBoardContentsSucceeded,
	ReadBoardContentsFailed,
	LikeBoardContentSucceeded,
	LikeBoardContentFailed,
	ReportBoardContentSucceeded,
	ReportBoardContentFailed,
	RegisterBoardContentSucceeded,
	RegisterBoardContentFailed,
	DeleteBoardContentSucceeded,
	DeleteBoardContentFailed
}

public enum BoardState
{
	/// <summary>
	/// The blinded states are negative (-2 and -1), Normal is 0 and the deleted states are positive
	/// (1 and 2), so the sign separates blinded, normal and deleted posts.
	/// </summary>
	BlindAdmin = -2,
	BlindAuto,
	Normal,
	DeleteSelf,
	DeleteAdmin
}

public enum ButtonActionPhase : byte
{
	None,
	Move,
	SkillFirst,
	SkillSec,
	SkillThird,
	End
}

/// <summary>
/// None is 2, outside the on/off pair. The default value is Off. Disable (a blinded board post)
/// shows a SpriteOnOff's None images, like None.
/// </summary>
public enum ButtonState
{
	Off = 0,
	On = 1,
	None = 2,
	Disable = 3,
}
