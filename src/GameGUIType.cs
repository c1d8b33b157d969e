/// <summary>
/// A part of the battle screen (GameGUI.PartGUIActive) that can be shown or hidden on its own.
/// </summary>
public enum GameGUIType
{
	TURNINFO,
	MyKingdomButton,
}
