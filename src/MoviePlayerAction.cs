/*
 * Plays a movie of the configured type after delay seconds and completes only when the movie
 * player's callback fires, which also closes the blind window. UpdateAction stops counting once
 * the movie starts, so Play is called at most once per instance.
 */
using UnityEngine;

/// <summary>
/// 무비 플레이어 액션
/// </summary>
public class MoviePlayerAction : EventAction
{
	[SerializeField]
	private MovieType movieType;

	private bool IsStartMovie;

	private bool IsCompletedAction;

	public override void Setup()
	{
		base.Setup();

		currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		// IsStartMovie is never reset, so a running movie is never started a second time.
		if (IsStartMovie) { return; }

		if (IsCompletedAction) { return; }

		currentAccumTime += Time.deltaTime;

		if (currentAccumTime >= delay)
		{
			IsStartMovie = true;
			GUIMovieManager.Play(movieType, OnCompletedAction, true);
		}
	}

	protected override bool IsCompletable()
	{
		// Completion depends only on the callback, not on the timer.
		if (IsCompletedAction) { return true; }
		return false;
	}

	protected override void DoComplete()
	{
	}

	private void OnCompletedAction()
	{
		IsCompletedAction = true;
		GUIManager.instance.CloseWindow(WindowType.Blind);
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string ret = base.ExtractionSetupDataToStr();
		ret += GameEventParser.StrdataSpliter(((byte)movieType).ToString());
		return ret;
	}

	public override int SelfSetupData(params string[] datas)
	{
		//부모 까지 다 세팅해준다.
		int curCnt = base.SelfSetupData(datas);

		movieType = (MovieType)GameEventParser.GetStrTypeByte(datas, curCnt++);

		return 0;
	}
}
