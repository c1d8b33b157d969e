/// <summary>
/// Read by number from a challenge island state.
/// </summary>
public enum MaintainCondition
{
	AdjustCurrentValue,
	MaintainValueUp,
	MaintainValueDown
}
