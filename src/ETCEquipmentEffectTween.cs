using UnityEngine;

/// <summary>
/// The glow that runs over a character's weapon by its best equipment stars (or over a soul gear
/// wing). The glow is drawing; this keeps its state: the grade, the strength it pulses to, and
/// whether it runs.
/// </summary>
public class ETCEquipmentEffectTween : MonoBehaviour
{
	public enum EffectGradeType
	{
		Grade4,
		Grade5,
	}

	public int equipStarCount;
	public EffectGradeType effectGradeType;
	public ResourceTemplate resourceTemplate;
	public bool isSoulGearWing;

	/// <summary>Current glow strength, 0 to 1.</summary>
	public float glow { get; private set; }

	private bool isRecovered;

	private void Update()
	{
		if (isRecovered)
			return;

		// A higher grade pulses faster; more stars glow stronger.
		float speed = effectGradeType == EffectGradeType.Grade5 ? 2.0f : 1.0f;
		float strength = Mathf.Clamp01(equipStarCount / 6.0f);
		glow = strength * (0.5f + 0.5f * Mathf.Sin(Time.time * speed * Mathf.PI));
	}

	/// <summary>
	/// Stops the glow and leaves the weapon as it was.
	/// </summary>
	public void OnRecoveryTween()
	{
		isRecovered = true;
		glow = 0.0f;
	}
}
