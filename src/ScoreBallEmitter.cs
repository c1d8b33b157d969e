using UnityEngine;

/// <summary>
/// Sits on a strategy marker and throws the score ball effect from it; the last effect made is
/// kept so the owner can destroy it before the next throw.
/// </summary>
public class ScoreBallEmitter : MonoBehaviour
{
	public GameObject effectObject { get; private set; }

	/// <summary>
	/// Plays the effect on this marker. The effect's label, if it has one, shows the score; a
	/// depth of -1 keeps the effect's own panel depth.
	/// </summary>
	public void Emit(EffectId effectId, int scale, int score, int depth)
	{
		effectObject = EffectManager.PlayUIEffect(effectId, gameObject, true, true);
		if (effectObject == null)
			return;

		effectObject.transform.localScale = Vector3.one * scale;

		UILabel scoreLabel = effectObject.GetComponentInChildren<UILabel>();
		if (scoreLabel != null)
			scoreLabel.text = score.ToString();

		if (depth != -1)
		{
			UIPanel panel = effectObject.GetComponent<UIPanel>();
			if (panel != null)
				panel.depth = depth;
		}
	}
}
