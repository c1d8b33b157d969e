using UnityEngine;

/// <summary>
/// The coocoo box a boss drops in battle (on the drop effect): how much longer the turn change
/// waits so the camera can show the box.
/// </summary>
public class CoocooBox : MonoBehaviour
{
	[SerializeField]
	private float _cameraTurnAdditionalDelayTime;

	public float cameraTurnAdditionalDelayTime
	{
		get { return _cameraTurnAdditionalDelayTime; }
	}
}
