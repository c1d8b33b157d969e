/*
 * Serializable byte enum where One is 0, Set is 1 and Max is 2.
 */
using System;

[Serializable]
public enum EquipSelectType : byte
{
	One,
	Set,
	Max
}
