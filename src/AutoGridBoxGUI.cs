using UnityEngine;

/// <summary>
/// Tutorial highlight box: moved over the target (of any kind) and shown there.
/// </summary>
public class AutoGridBoxGUI : MonoBehaviour
{
	public void UpdateGridBox(AutoGridBoxType type, Transform target)
	{
		transform.position = target.position;
		gameObject.SetActive(true);
	}
}
