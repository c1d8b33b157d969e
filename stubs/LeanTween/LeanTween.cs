// Stand-in for LeanTween: fades the materials of a GameObject's renderer to an alpha over time,
// stepped each frame by a hidden driver object (written from the game's calls).
using System.Collections.Generic;
using UnityEngine;

public class LeanTween : MonoBehaviour
{
	class AlphaTween
	{
		public Material[] materials;
		public float[] from;
		public float to;
		public float time;
		public float passed;
	}

	static readonly List<AlphaTween> tweens = new List<AlphaTween>();
	static LeanTween driver;

	/// <summary>
	/// Linear fade of every material's colour alpha from its current value to the given one.
	/// </summary>
	public static void alpha(GameObject gameObject, float to, float time)
	{
		Renderer renderer = gameObject.GetComponent<Renderer>();
		if (renderer == null)
		{
			return;
		}
		AlphaTween tween = new AlphaTween();
		tween.materials = renderer.materials;
		tween.from = new float[tween.materials.Length];
		for (int i = 0; i < tween.materials.Length; ++i)
		{
			tween.from[i] = tween.materials[i].color.a;
		}
		tween.to = to;
		tween.time = time;
		tweens.Add(tween);

		if (driver == null)
		{
			GameObject go = new GameObject("~LeanTween");
			DontDestroyOnLoad(go);
			driver = go.AddComponent<LeanTween>();
		}
	}

	void Update()
	{
		for (int i = tweens.Count - 1; i >= 0; --i)
		{
			AlphaTween tween = tweens[i];
			tween.passed += Time.deltaTime;
			float ratio = tween.time <= 0f ? 1f : Mathf.Clamp01(tween.passed / tween.time);
			for (int m = 0; m < tween.materials.Length; ++m)
			{
				Material material = tween.materials[m];
				if (material == null)
				{
					continue;
				}
				Color color = material.color;
				color.a = tween.from[m] + (tween.to - tween.from[m]) * ratio;
				material.color = color;
			}
			if (ratio >= 1f)
			{
				tweens.RemoveAt(i);
			}
		}
	}
}
