/// <summary>
/// GUI events sent through EventGenerator.UpdateGUI: create or destroy a window, and the
/// screen-wide switches of the lobby and patch screens.
/// </summary>
public enum GUIEventType
{
	Create,
	Destory,
	EnableGameBackground,
	DisableGameBackground,
	EnableDungeonMenu,
	EnablePatchGUI,
	MainLobbyScrollButtonReposition,
	ShopMainReposition,
}
