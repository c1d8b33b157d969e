/// <summary>
/// Two values: SetEquipment at 0 and TakeDummyEquipment at 1.
/// </summary>
public enum TutorialEvent
{
	SetEquipment,
	TakeDummyEquipment
}
