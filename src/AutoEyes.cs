using UnityEngine;

/// <summary>
/// The eyes of a character model, which blink by themselves while isBlinking is set (the model's
/// ResourceTemplate turns it on and off; the blinking is the renderer's part).
/// </summary>
public class AutoEyes : MonoBehaviour
{
	public bool isBlinking;
}
