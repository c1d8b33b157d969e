/// <summary>
/// Byte enum: None 0, Lock 1, UnLock 2.
/// </summary>
public enum TileLockBuffer : byte
{
	None,
	Lock,
	UnLock
}
