using UnityEngine;

/// <summary>
/// All Unity callbacks are empty, so this component currently has no behaviour.
/// </summary>
public class PlayerInvenIconScaleTween : MonoBehaviour 
{
	void Awake() {}
	void OnEnable() { }
	void OnDisable() { }

	// Use this for initialization
	void Start () { }

	void OnDestroy() { }
}
