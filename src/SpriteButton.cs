using UnityEngine;

/// <summary>
/// A sprite that shows one of two images by its on/off state (result titles, HUD point marks).
/// </summary>
public class SpriteButton : MonoBehaviour
{
	public enum ButtonState
	{
		Off = 0,
		On = 1,
	}

	[SerializeField]
	private UISprite uiSprite;
	[SerializeField]
	private string spriteNameOn;
	[SerializeField]
	private string spriteNameOff;

	private ButtonState _state;

	public ButtonState state
	{
		get { return _state; }
		set
		{
			_state = value;
			if (uiSprite != null)
				uiSprite.spriteName = value == ButtonState.On ? spriteNameOn : spriteNameOff;
		}
	}
}
