/*
 * A timed event action: it completes once its accumulated time reaches the delay, and completing
 * changes nothing. Its own serialized fields are not written to or read from the server string;
 * only the base class data round-trips.
 */
using UnityEngine;

public class UpgradeCharacterStatAction : EventAction
{
	//============================================================
	[SerializeField]
	byte executeActID;
	[SerializeField]
	string targetTagCharacter;
	[SerializeField]
	float increaseRate;
	[SerializeField]
	UpgradeChallengeStat[] upgradeStates;

	//============================================================
	ChallengeIslandStateTrigger challengeTrigger;

	public override void Setup()
	{
		base.Setup();
		// The timer is reset so every run waits the full delay.
		currentAccumTime = 0.0f; 
	}

	//============================================================
    protected override void UpdateAction()
	{
		currentAccumTime += Time.deltaTime;
	}

	//============================================================
	protected override bool IsCompletable()
	{
		// With a delay of 0 this is true on the first check.
		if (currentAccumTime >= delay)
		{
			return true;
		}

		return false;
	}

	//============================================================
	protected override void DoComplete()
	{
		
	}

	//============================================================
	public override void OnSkipEventScript()
	{
		excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}
	//============================================================
	// To Server
	//============================================================
	public override string ExtractionSetupDataToStr()
	{
		string str = base.ExtractionSetupDataToStr();
		return str; 
	}

	public override int SelfSetupData(params string[] datas)
	{
		// Only base fields are consumed; idx is not advanced past them, and 0 is returned.
		int idx = base.SelfSetupData(datas);
		return 0;
	}
}
