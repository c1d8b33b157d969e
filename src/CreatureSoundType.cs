/// <summary>
/// Byte-backed creature sound kinds: Appeal is 0, Move is 1.
/// </summary>
public enum CreatureSoundType : byte
{
	Appeal,
	Move
}
