/// <summary>
/// A plain (non-component) object that takes part in the lifecycle of Unity's behaviours and can
/// compare itself with another.
/// </summary>
public interface IObjectBehaviour
{
	bool IsEqual(ObjectBehaviour rhs);
	void Awake();
	void Start();
	void OnEnable();
	void OnDisable();
	void OnDestroy();
	void Update();
}
