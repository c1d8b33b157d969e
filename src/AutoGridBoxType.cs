/// <summary>
/// Five grid box layouts stored as bytes; AutoPlay, at 0, is the default.
/// </summary>
public enum AutoGridBoxType : byte
{
	AutoPlay,
	SpwnSelectGUI,
	SoulGearDetailGUI,
	TranscendRightBox,
	TranscendLeftUpperBox
}
