/// <summary>
/// The implicit values run 0 to 4, so Max equals 4, the number of tabs declared before it.
/// </summary>
public enum OptionTabPageType
{
	General = 0,
	Notification,
	Voice,
	Misc,
	Max
}
