/*
 * Serializable struct pairing an int phase index with a bool flag; a default instance holds 0 and
 * false.
 */
using System;

[Serializable]
public struct TriggerExcute
{
	public int phaseidx;

	public bool IsOccurTrigger;
}
