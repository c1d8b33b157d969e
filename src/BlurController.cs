using UnityEngine;

/// <summary>
/// Blurs the screen behind the window it sits on while the window is open (WindowGUI starts it on
/// open and ends it on close): it shows the full-screen blur plane. Drawing the blur is the
/// renderer's work.
/// </summary>
public class BlurController : MonoBehaviour
{
	public bool isBlurring { get; private set; }

	public void StartBlur()
	{
		isBlurring = true;
		UtilFunc.SetBlurPlane(true);
	}

	public void EndBlur()
	{
		isBlurring = false;
		UtilFunc.SetBlurPlane(false);
	}
}
