// Stand-in for GAF's GAFMovieClip: a clip of frames that plays at its frame rate by game time and
// stops after its last frame; drawing the frames is the renderer's part and is not done here
// (written from the game's calls).
using UnityEngine;

public class GAFMovieClip : MonoBehaviour
{
	[SerializeField] int frameCount;
	[SerializeField] float fps = 30f;

	bool playing;
	float playTime;

	public void play()
	{
		playing = true;
	}

	public bool isPlaying()
	{
		return playing;
	}

	void Update()
	{
		if (!playing)
		{
			return;
		}
		playTime += Time.deltaTime;
		if (playTime * fps >= frameCount)
		{
			// The last frame is shown: the clip ends there and the next play starts over.
			playing = false;
			playTime = 0f;
		}
	}
}
