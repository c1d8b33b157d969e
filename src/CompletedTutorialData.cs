/// <summary>
/// Enum whose one member isClear (0) matches the struct's one bool field.
/// </summary>
public enum CompletedTutoDataName : byte
{
	isClear,
}
public struct CompletedTutorialData
{
	public bool isClear;
}
