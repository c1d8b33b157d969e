/*
 * Serializable grades with None at -1, so B is 0, A 1, S 2 and SS 3.
 */
using System;

[Serializable]
public enum EquipmentSetSecreteGrade
{
	None = -1,
	B,
	A,
	S,
	SS
}
