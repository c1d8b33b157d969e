/// <summary>
/// Item kinds a sent mail carries; friendship points are what friends send each other.
/// </summary>
public enum ItemKindCode
{
	None,
	Point,
}
