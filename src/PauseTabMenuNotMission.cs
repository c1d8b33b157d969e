/// <summary>
/// Two tabs valued 0 and 1. Here SettingTab is 1, unlike its value of 2 in PauseTabMenu.
/// </summary>
public enum PauseTabMenuNotMission
{
	MapTab,
	SettingTab
}
