using UnityEngine;

public class AwakeningSkillCutIn : MonoBehaviour
{
	/// <summary>
	/// Exposed read-only, so callers can change the sprite but not swap the reference.
	/// </summary>
	[SerializeField] private UISprite uiIllust;		// 각성 스킬 시전 일러스트

	public UISprite UiIllust
	{
		get { return uiIllust; }
	}
}
