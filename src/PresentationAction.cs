/*
 * Opens the presentation window with a sprite, a typed title and typed content, and completes when
 * the window closes. On the first UpdateAction it creates the window through EventGenerator and
 * subscribes to its close event. It then passes in text looked up from hex string ids and starts
 * auto reading. OnCloseEvent sets the flag that IsCompletable reports. Skipping closes the window
 * and destroys the action.
 */
using UnityEngine;

public class PresentationAction : EventAction
{
	private bool isInitData;

	private bool isCompletedAction;

	private string titleText;

	private string contentText;

	[SerializeField]
	private string titleTextIndex = string.Empty;

	[SerializeField]
	private string contentTextIndex = string.Empty;

	[SerializeField]
	private string atlasSprite = string.Empty;

	/// <summary>
	/// Typing delays for the title and content, passed unchanged to PresentationGUI.SetData.
	/// </summary>
	[SerializeField]
	private float titleTypingDelay = 0.2f;

	[SerializeField]
	private float contentTypingDelay = 0.2f;

	/// <summary>
	/// Passed unchanged to the window; defaults to -1.
	/// </summary>
	[SerializeField]
	private int skipTouchCount = -1;

	public PresentationAction()
	{
	}

	public override void Setup()
	{
		base.Setup();
		this.currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		if (!this.isInitData)
		{
			// Set before the lookup, so creation is tried only once even if the window is not
			// found.
			this.isInitData = true;
			EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.PresentationGUI);
			PresentationGUI window = GUIManager.instance.GetWindow<PresentationGUI>(WindowType.PresentationGUI);
			if (window != null)
			{
				// Removing the handler before adding it keeps a single close subscription.
				window.OnCloseEvent -= new WindowGUI.OnCloseHandler(this.OnCloseEvent);
				window.OnCloseEvent += new WindowGUI.OnCloseHandler(this.OnCloseEvent);
				// Title and content ids are hex strings, converted with ConvertHexU32 before the
				// string table lookup.
				window.SetData(this.atlasSprite, StringTableManager.instance.GetDataId(DataFunc.ConvertHexU32(this.titleTextIndex)), this.titleTypingDelay, StringTableManager.instance.GetDataId(DataFunc.ConvertHexU32(this.contentTextIndex)), this.contentTypingDelay, this.skipTouchCount);
				window.OpenWindow();
				window.OnActionAutoReadText();
			}
		}
	}

	protected override bool IsCompletable()
	{
		if (this.isCompletedAction)
		{
			return true;
		}
		return false;
	}

	protected override void DoComplete()
	{
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		PresentationGUI window = GUIManager.instance.GetWindow<PresentationGUI>(WindowType.PresentationGUI);
		if (window != null)
		{
			window.CloseWindow();
		}
		UtilFunc.Destroy(this);
	}

	private void OnCloseEvent()
	{
		this.isCompletedAction = true;
	}

	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();
		// The order must match SelfSetupData: title id, title delay, content id, content delay,
		// sprite, skip count.
		setupData += GameEventParser.StrdataSpliter(this.titleTextIndex.ToString());
		setupData += GameEventParser.StrdataSpliter(this.titleTypingDelay.ToString());
		setupData += GameEventParser.StrdataSpliter(this.contentTextIndex.ToString());
		setupData += GameEventParser.StrdataSpliter(this.contentTypingDelay.ToString());
		setupData += GameEventParser.StrdataSpliter(this.atlasSprite);
		return setupData + GameEventParser.StrdataSpliter(this.skipTouchCount.ToString());
	}

	public override int SelfSetupData(params string[] datas)
	{
		int dataIdx = base.SelfSetupData(datas);
		this.titleTextIndex = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		this.titleTypingDelay = GameEventParser.GetStrTypeFloat(datas, dataIdx++);
		this.contentTextIndex = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		this.contentTypingDelay = GameEventParser.GetStrTypeFloat(datas, dataIdx++);
		this.atlasSprite = GameEventParser.GetStrDataCheckWithEmpty(datas, dataIdx++);
		this.skipTouchCount = GameEventParser.GetStrTypeInt(datas, dataIdx++);
		return 0;
	}
}
