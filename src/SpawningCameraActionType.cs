/// <summary>
/// Three values: None at 0, then the two camera moves at 1 and 2.
/// </summary>
public enum SpawningCameraActionType
{
	None,
	MoveToSpawningObject,
	MoveToSpecificTile
}
