/*
 * Flags over a uint: HP, MP, Level and EXP each take one bit, 1, 2, 4 and 8, and ALL sets every
 * bit.
 */
using System;

[Flags]
public enum StatUpdateFlag : uint
{
	HP = 0x1u,
	MP = 0x2u,
	Level = 0x4u,
	EXP = 0x8u,
	ALL = uint.MaxValue
}
