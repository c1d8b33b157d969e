/// <summary>
/// Portrait display modes: ModelView 0, IllustView 1, None 2.
/// </summary>
public enum CreaturePortraitMode
{
	ModelView,
	IllustView,
	None
}
