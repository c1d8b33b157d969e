/// <summary>
/// Stored as a byte, so every value must stay within 0 to 255. None is 0 and is therefore the
/// default for an unset field.
/// </summary>
public enum AttackPrioritySelect : byte
{
	//
	//설정하지 않음
	//
	None,

	Agro,

	//
	//가까운 적
	//
	Near,

	//
	//HP가 낮은 적
	//
	Hp,
}

public enum AttackTeamList : byte
{
	//
	//첫번째
	//
	First,

	//
	//두번째
	//
	Second,

	//
	//세번째
	//
	Third,

	/// <summary>
	/// All follows Third, so its value is 3, one past the three single-team indexes 0, 1 and 2.
	/// </summary>
	All,
}

public enum AttackTeamMemeberColor : byte
{
	//
	//메인로비에서 사용하는 어택팀
	//
	MainLobby,

	//
	//던전 디테일에서 사용하는 어택팀
	//
	DungeonDetailInfo,
	DungeonResult,
	Max
}

public enum AttackTeamSaveKind : byte
{
	//
	//멤버 저장
	//
	MemeberSave,

	//
	//Index 변경
	//
	AttackTeamIndexChange,

	//
	//TeamName Change
	//
	ChangeTeamName,
	/// <summary>
	/// None is last here, with value 3, not 0. The default value of this type is MemeberSave.
	/// </summary>
	None
}

public enum AttackTeamTransferMenuType
{
	None,

	//
	//어택팀 > 소환수 인벤토리 
	//
	AttackTeamToHeroInventory,

	//
	//어택팀 > 던전디테일
	//
	AttackTeamToDungeonDetail,

	//
	//캐릭터메뉴 > 어택팀
	//
	HeroMenuToAttackTeam,

	//
	//pvp팀 > pvp메뉴
	//
	PVPTeamToPVPMenu,

	//
	//차원 대비 팀 > 던전 디테일의 던전 입장/차원대비 조건 몬스터 
	//
	DimensionTeamToDungeonDetail,

	//
	//어태카팀 > 메인 
	//
	AttackTeamToLobby,

	//
	//아케이드 어택팀 > 아레나메뉴 
	//
	ArcadeAttackTeamToArenaMenu,

	//
	//소환수 > 아케이드 어택팀
	//
	HeroMenuToArcadeAttackTeam,

	//
	//상점 > 어택팀
	//
	ShopToAttackTeam,

	HeroMenuToWorldbossAttackTeamMenu,
}

public enum AttackTeamType : byte
{
	//
	//일반
	//
	Normal,

	//
	//PVP
	//
	PVP,

	//
	//Dimension
	//
	Dimension,
	/// <summary>
	/// As with the save kind, None is 3 and the default value of this type is Normal.
	/// </summary>
	None
}
