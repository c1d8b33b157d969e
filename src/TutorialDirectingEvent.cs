/// <summary>
/// Byte enum of five directing events numbered 0 to 4 in declaration order.
/// </summary>
public enum TutorialDirectingEvent : byte
{
	EquipDivertSelectButton,
	EquipDivertButton,
	EquipExtractCompletedGauge,
	EquipMenuButtonInLobby,
	GuideLineInLobby
}
