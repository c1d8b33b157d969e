/// <summary>
/// GameStage is 0 and None is 2, so a zeroed field reads GameStage, not None.
/// </summary>
public enum SpecificObjectType
{
	GameStage,
	GameCamera,
	None
}
