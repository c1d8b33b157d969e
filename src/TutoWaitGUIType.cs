/// <summary>
/// Byte enum spanning 0 to 13 with 3 skipped; None, ComposeLevelUpPopup and
/// SubStroryDialogGUIOpenToClose are 0 to 2, then explicit values 4 to 13 follow.
/// </summary>
public enum TutoWaitGUIType : byte
{
	None,
	ComposeLevelUpPopup,
	SubStroryDialogGUIOpenToClose,
	ExpeditionRewardOkButton = 4,
	SpawnSelectItemGUI = 5,
	OpenDialogueAfterTouchSpawn = 6,
	EnableSpawnTouchingTile = 7,
	CompleteSpawnPlayers = 8,
	SoulGearWeaponeDetailForceMenu = 9,
	EquipmentTranscendRightBox = 10,
	EquipmentTranscendLeftUpperMarkBox = 11,
	SoulGearGUIMenu = 12,
	EquipmentMenu = 13
}
