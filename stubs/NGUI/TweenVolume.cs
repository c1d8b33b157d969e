// Stand-in for NGUI's TweenVolume: fades the AudioSource on its object from one volume to another
// (written from the game's calls: the SoundManager object's music fades, played by tween group).
using UnityEngine;

public class TweenVolume : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		AudioSource source = GetComponent<AudioSource>();
		if (source != null)
		{
			source.volume = from + (to - from) * factor;
		}
	}
}
