using UnityEngine;

/// <summary>
/// Scales an effect's particles. particleScale is the effect prefab's own scale factor, which the
/// caller folds into the scale it asks for; SetScale sizes every particle system under the effect
/// to that scale of its prefab size.
/// </summary>
public class ParticleScaler : MonoBehaviour
{
	[SerializeField]
	private float _particleScale = 1f;

	// The scale the particle sizes are at now (1 = as in the prefab).
	private float appliedScale = 1f;

	public float particleScale
	{
		get { return _particleScale; }
	}

	public void SetScale(float scale)
	{
		float ratio = scale / appliedScale;
		foreach (ParticleSystem particle in GetComponentsInChildren<ParticleSystem>(true))
		{
			particle.startSize *= ratio;
		}
		appliedScale = scale;
	}
}
