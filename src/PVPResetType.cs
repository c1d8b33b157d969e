/// <summary>
/// Whether the PvP opponents can be matched again now or only after the wait.
/// </summary>
public enum PVPResetType
{
	ResetAgain,
	EnableReset,
}
