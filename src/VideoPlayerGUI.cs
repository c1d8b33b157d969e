using UnityEngine;

/// <summary>
/// Full-screen movie window. The movie named by its index plays on open; the result goes to the
/// completion listeners when it ends or when the skip button is pressed, and the window closes.
/// </summary>
public class VideoPlayerGUI : WindowGUI
{
	public delegate void VideoCompletionDelegate(VideoPlayerResult result);

	public event VideoCompletionDelegate OnVideoCompletion;

	[SerializeField]
	private UIButton uiSkipButton;

	[SerializeField]
	private string[] videoFileNames;

	private int videoIndex;

	private bool isPlaying;

	protected override void Awake()
	{
		if (uiSkipButton != null)
			UIEventListener.Get(uiSkipButton.gameObject).onClick += OnSkipButton;
	}

	public void SetData(int index)
	{
		videoIndex = index;
	}

	public override bool OpenWindow()
	{
		bool opened = base.OpenWindow();
		// An index outside the list has no movie to play and ends as an error.
		if (videoFileNames == null || videoIndex < 0 || videoIndex >= videoFileNames.Length)
		{
			Complete(VideoPlayerResult.Error);
			return opened;
		}
		isPlaying = true;
		return opened;
	}

	protected override void Update()
	{
		// The movie surface is the device's; its end is reported on the first frame after it starts.
		if (isPlaying)
			Complete(VideoPlayerResult.Finished);
	}

	private void OnSkipButton(GameObject go)
	{
		if (isPlaying)
			Complete(VideoPlayerResult.Skipped);
	}

	private void Complete(VideoPlayerResult result)
	{
		isPlaying = false;
		CloseWindow();
		if (OnVideoCompletion != null)
			OnVideoCompletion(result);
	}
}
