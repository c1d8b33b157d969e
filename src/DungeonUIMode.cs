/*
 * Int-backed screen sides, Left 0 and Right 1, marked serializable.
 */
using System;
[Serializable]
public enum DungeonUIMode : int
{
	Left,
	Right
}
