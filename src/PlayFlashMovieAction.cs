/*
 * Loads a scene additively, plays the GAF movie clip found under its MovieCamera object, and
 * completes when the clip stops. ExecuteAction starts the load and moves to LoadingLevel.
 * UpdateAction then polls every frame until MovieCamera and its clip exist, and starts playback.
 * When game direction display is off, nothing loads and IsCompletable returns true at once.
 */
using UnityEngine;

public class PlayFlashMovieAction : EventAction
{
	private PlayFlashMovieAction.PlayingPhase step;

	private GameObject movieClipRootGo;

	private GAFMovieClip movieClip;

	[SerializeField]
	private string _movieClipSceneName;

	private string movieClipSceneName
	{
		get
		{
			return this._movieClipSceneName;
		}
		set
		{
			this._movieClipSceneName = value;
		}
	}

	protected override void UpdateAction()
	{
		if (this.step == PlayFlashMovieAction.PlayingPhase.LoadingLevel)
		{
			// The additive load may not have finished yet, so the lookup is retried every frame
			// until it succeeds.
			this.movieClipRootGo = GameObject.Find("MovieCamera");
			if (this.movieClipRootGo == null)
			{
				return;
			}
			this.movieClip = this.movieClipRootGo.GetComponentInChildren<GAFMovieClip>();
			if (this.movieClip == null)
			{
				return;
			}
			this.movieClip.play();
			this.step = PlayFlashMovieAction.PlayingPhase.Playing;
		}
	}

	protected override bool IsCompletable()
	{
		if (!GameConfig.instance.doesGameDirectionShow)
		{
			return true;
		}
		// Completes once playback has started and the clip has either stopped or been destroyed.
		return this.step == PlayFlashMovieAction.PlayingPhase.Playing && ((!(this.movieClip != null)) || !this.movieClip.isPlaying());
	}

	protected override void DoComplete()
	{
		// Destroys the whole loaded movie root, clip included.
		UtilFunc.Destroy(this.movieClipRootGo);
		this.movieClipRootGo = null;
		this.movieClip = null;
		this.step = PlayFlashMovieAction.PlayingPhase.Done;
	}

	public override void SelfDestroyScript()
	{
		base.SelfDestroyScript();
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override void ExecuteAction()
	{
		if (!GameConfig.instance.doesGameDirectionShow)
		{
			return;
		}
		base.ExecuteAction();
		Application.LoadLevelAdditive(this.movieClipSceneName);
		this.step = PlayFlashMovieAction.PlayingPhase.LoadingLevel;
	}

	private enum PlayingPhase
	{
		None,
		LoadingLevel,
		Playing,
		Done
	}
}
