/*
 * Byte enum of three content kinds numbered 0 to 2; None is last at 3.
 */
using UnityEngine;

public enum StronWayCotent : byte
{
	Popupdesc,
	Poupcheckmark,
	Menucontent,
	None
}
