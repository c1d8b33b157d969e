using System.Collections.Generic;

/// <summary>
/// Callback types of the stage's asynchronous work.
/// </summary>
public static class GameDelegate
{
	/// <summary>
	/// Called when an object spawned without waiting is ready (null when it could not be made),
	/// with the parameters the caller packed for it.
	/// </summary>
	public delegate void OnCompleteSpawningObjectHandler(Character spawningObject, List<object> parameters);
}
