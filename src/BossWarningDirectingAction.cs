/*
 * Shows the boss appearance window for a creature after the base delay and finishes when that
 * window closes. The first update creates the window and subscribes OnCompleteBossAppear to its
 * close event. Once the delay passes, the window is filled with the creature ID and sound type.
 * IsCompletable waits for both the start and the close.
 */
using UnityEngine;
using ProtocolBuffer;

public class BossWarningDirectingAction : EventAction {
	[SerializeField]
	private SoundEffectEventActionType effectSoundType;
	[SerializeField]
	private StageObjectType creatureType;
	[SerializeField]
	private int creatureID;

	private bool isStartTime = false;
	private bool isInitData = false;
	/// <summary>
	/// Set only by the window's close event.
	/// </summary>
	private bool isComplete = false;

	private BossAppearGUI bossApperGUI = null;

	#region implemented abstract members of EventAction

	public override void Setup()
	{
		base.Setup();
		currentAccumTime = 0.0f;
	}

	protected override void UpdateAction()
	{
		if(isInitData == false)
		{
			isInitData = true;
			InitDirecting();
		}

		if(isStartTime == false)
		{
			currentAccumTime += Time.deltaTime;
			if(currentAccumTime >= delay)
			{
				isStartTime = true;
				ShowDireting();
			}
		}
	}

	protected override bool IsCompletable()
	{
		if(isStartTime == false)
		{
			return false;
		}

		if(isComplete == false)
		{
			return false;
		}

		return true;
	}

	protected override void DoComplete()
	{

	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	#endregion

	private void InitDirecting()
	{
		// For a monster the stored ID is a monster data ID, and it is replaced by that monster's
		// creature ID before the window uses it; isInitData limits this to one pass.
		if(creatureType == StageObjectType.Monster) {
			creatureID = MonsterDataManager.GetData(creatureID).creatureid;
		}

		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.BossAppear);
		
		bossApperGUI = (GUIManager.instance.GetWindow(WindowType.BossAppear)) as BossAppearGUI;
		
		bossApperGUI.OnCloseEvent += OnCompleteBossAppear;
	}

	private void ShowDireting()
	{
		// The window is looked up again if no reference is held.
		if(bossApperGUI == null)
		{
			bossApperGUI = (GUIManager.instance.GetWindow(WindowType.BossAppear)) as BossAppearGUI;
		}

		bossApperGUI.UpdateDisplay(creatureID, effectSoundType);
	}

	private void OnCompleteBossAppear()
	{
		if(bossApperGUI == null)
		{
			bossApperGUI = (GUIManager.instance.GetWindow(WindowType.BossAppear)) as BossAppearGUI;
		}

		// Unsubscribes so that a later close of the same window does not call back into this
		// action.
		bossApperGUI.OnCloseEvent -= OnCompleteBossAppear;

		isComplete = true;
	}

	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();
		
		// The sound type is written as its number and read back as a byte; the creature type is
		// written by name.
		setupData += GameEventParser.StrdataSpliter(((int)effectSoundType).ToString()); 
		setupData += GameEventParser.StrdataSpliter(creatureType.ToString()); 
		setupData += GameEventParser.StrdataSpliter(creatureID.ToString()); 

		return setupData;
	}
	
	public override int SelfSetupData(params string[] datas)
	{
		int curStrIndex = base.SelfSetupData(datas);
		
		effectSoundType = (SoundEffectEventActionType)GameEventParser.GetStrTypeByte(datas, curStrIndex++);
		creatureType = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, curStrIndex++));
		creatureID = GameEventParser.GetStrTypeInt(datas, curStrIndex++);
		return 0; 
	}
}
