/// <summary>
/// Byte enum: None 0, HasItem 1, HasSwitch 2; MaxNum at 3 equals the number before it.
/// </summary>
public enum TilePropertyEvent : byte
{
	None,
	HasItem,
	HasSwitch,
	MaxNum
}
