/// <summary>
/// Three tabs valued 0 to 2, in which SettingTab has the value 2.
/// </summary>
public enum PauseTabMenu
{
	MissionTab,
	StrategyTab,
	SettingTab
}
