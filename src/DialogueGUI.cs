/*
 * Byte-backed dialogue display styles, Talk 0 to Shout 3, marked serializable.
 */
using System;
[Serializable]
public enum DialogueGUI : byte
{
	Talk,
	Mini,
	Invisible,
	Shout
}
