using System;

/// <summary>
/// Which parts of the lord's info changed; combined as bits and handed to the lord-info listeners.
/// </summary>
[Flags]
public enum LordFlag
{
	None = 0,
	Level = 1 << 0,
	Gold = 1 << 1,
	ManaStone = 1 << 2,
	Stamina = 1 << 3,
	HonorCoin = 1 << 4,
	HonorStamina = 1 << 5,
	EventCoin = 1 << 6,
	LordGauge = 1 << 7,
	All = Level | Gold | ManaStone | Stamina | HonorCoin | HonorStamina | EventCoin | LordGauge,
}
