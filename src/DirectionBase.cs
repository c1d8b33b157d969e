using UnityEngine;

/// <summary>
/// Base of the battle directings (camera and time effects) that the direction manager runs by id
/// and can cancel.
/// </summary>
public class DirectionBase : MonoBehaviour
{
	/// <summary>Id the direction manager gave this directing; reported back when it finishes.</summary>
	public int directionID;

	/// <summary>True once the directing was cancelled.</summary>
	public bool isCanceled { get; private set; }

	public virtual void Cancel()
	{
		isCanceled = true;
	}
}
