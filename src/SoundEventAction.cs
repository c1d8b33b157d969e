/*
 * Plays a sound effect from a given sound directory on this object once delay seconds of frame
 * time have added up, looping it if asked. Settings are written and read as the directory byte,
 * the sound name and the loop flag.
 */
using UnityEngine;

public class SoundEventAction : EventAction
{
	[SerializeField]
	private SoundDirectoryType soundDirectoryType;

	[SerializeField]
	private string soundName = string.Empty;

	[SerializeField]
	private bool isloop;

	public SoundEventAction()
	{
	}

	public override void Setup()
	{
		base.Setup();
		this.currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += Time.deltaTime;
	}

	protected override bool IsCompletable()
	{
		if (this.currentAccumTime >= this.delay)
		{
			return true;
		}
		return false;
	}

	protected override void DoComplete()
	{
		// The sound is attached to the action's own GameObject.
		SoundManager.PlayEffect(this.soundDirectoryType, this.soundName, base.gameObject, this.isloop);
	}

	public override void OnSkipEventScript()
	{
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public override string ExtractionSetupDataToStr()
	{
		string text = base.ExtractionSetupDataToStr();
		// The directory enum is written as its byte value, matching the byte read in
		// SelfSetupData.
		text += GameEventParser.StrdataSpliter(((byte)this.soundDirectoryType).ToString());
		text += GameEventParser.StrdataSpliter(this.soundName);
		return text + GameEventParser.StrdataSpliter(this.isloop.ToString());
	}

	public override int SelfSetupData(params string[] datas)
	{
		int num = base.SelfSetupData(datas);
		this.soundDirectoryType = (SoundDirectoryType)GameEventParser.GetStrTypeByte(datas, num++);
		this.soundName = GameEventParser.GetStrDataCheck(datas, num++);
		this.isloop = GameEventParser.GetStrTypeBool(datas, num++, false);
		return 0;
	}
}
