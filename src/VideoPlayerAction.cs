/*
 * Once the delay passes, creates and opens the video window for videoIndex, then waits for that
 * window's completion event before finishing. Skipping completes the action and destroys it
 * instead.
 */
using UnityEngine;

public class VideoPlayerAction : EventAction
{
	[SerializeField]
	int videoIndex = -1;

	bool IsStartedVideo = false;
	bool IsCompletedAction = false;

	public override void Setup()
	{
		base.Setup();
		currentAccumTime = 0.0f;
	}

	protected override void UpdateAction()
	{
		// After the video starts, the timer stops and the video is opened only once.
		if(IsStartedVideo == true || IsCompletedAction == true)
		{
			return;
		}

		currentAccumTime += Time.deltaTime;
		if(currentAccumTime >= delay)
		{
			IsStartedVideo = true;
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VideoPlayerGUI);
			VideoPlayerGUI videoPlayerGUI = GUIManager.instance.GetWindow<VideoPlayerGUI>(WindowType.VideoPlayerGUI);

			if(videoPlayerGUI != null)
			{
				// Unsubscribing before subscribing keeps exactly one handler attached to the
				// window.
				videoPlayerGUI.OnVideoCompletion -= OnCompletedAction;
				videoPlayerGUI.OnVideoCompletion += OnCompletedAction;

				videoPlayerGUI.SetData(videoIndex);
				videoPlayerGUI.OpenWindow();
			}
		}
	}

	protected override bool IsCompletable()
	{
		if(IsCompletedAction == true)
		{
			return true;
		}

		return false;
	}

	protected override void DoComplete()
	{
		
	}

	void OnCompletedAction(VideoPlayerResult result)
	{
		VideoPlayerGUI videoPlayerGUI = GUIManager.instance.GetWindow<VideoPlayerGUI>(WindowType.VideoPlayerGUI);
		if(videoPlayerGUI != null)
		{
			// The handler detaches itself before marking completion, so a later completion on the
			// same window does nothing here.
			videoPlayerGUI.OnVideoCompletion -= OnCompletedAction;
		}
		IsCompletedAction = true;
	}

	public override void OnSkipEventScript()
	{
		excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string str = base.ExtractionSetupDataToStr();
		// The video index is the only value appended after the base data, matching the single read
		// in SelfSetupData.
		str += GameEventParser.StrdataSpliter(videoIndex.ToString());

		return str;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int idx = base.SelfSetupData(datas);
		videoIndex = GameEventParser.GetStrTypeInt(datas, idx++);

		return 0;
	}
}
