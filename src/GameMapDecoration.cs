using UnityEngine;

/// <summary>
/// Base of the things placed on a map tile's game object (portals). The base has no work of its
/// own in the engine's messages; a decoration overrides the ones it needs and calls the base.
/// </summary>
public class GameMapDecoration : MonoBehaviour
{
	protected virtual void Awake() { }
	protected virtual void Start() { }
	protected virtual void OnEnable() { }
	protected virtual void OnDisable() { }
	protected virtual void OnDestroy() { }
	protected virtual void Update() { }
}
