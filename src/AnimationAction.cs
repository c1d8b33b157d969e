/*
 * Plays a list of animations, one after another, on a stage object found by type and tag, after
 * the base delay. UpdateAction advances the delay timer and keeps looking up the target.
 * IsCompletable starts the current entry through EventAnimationState and passes OnExitState, which
 * advances curAniIndex when that state exits. When every entry has played, the target goes back to
 * Idle or stays on its last entry, and the action also ends early once a found target disappears
 * or drops out. ExtractionSetupDataToStr and SelfSetupData write and read the same field order.
 */
using SmartLocalization;
using ProtocolBuffer;

/// <summary>
/// Carries one animation request into EventAnimationState through ExecuteState; the action keeps a
/// single copy and refills it before each call.
/// </summary>
public struct AnimationChangeData
{
	public AnimationType animationType;
	public bool IsShowEffect;
	public byte repeatCount;
	public bool isAnimationOnce;

	public void SetAnimationChangeData(AnimationType type, bool showEffect, byte repeat, bool isAniOnce)
	{
		this.animationType = type;
		this.IsShowEffect = showEffect;
		this.isAnimationOnce = isAniOnce;
		this.repeatCount = repeat;
	}
}

public class AnimationTypeAction : EventAction
{
	[UnityEngine.SerializeField]
	int anicount;
	[UnityEngine.SerializeField]
	AnimationType[] anitype;
	[UnityEngine.SerializeField]
	byte[] setrepeatcount;
	[UnityEngine.SerializeField]
	bool[] setIsVfx;
	[UnityEngine.SerializeField]
	StageObjectType objectTypes;
	[UnityEngine.SerializeField]
	string objectTag;
	[UnityEngine.SerializeField]
	bool IsKeepLastAnimation;
	[UnityEngine.SerializeField]
	bool IsKeepLastAnimationOnce;

	Character target;
	int curAniIndex;
	/// <summary>
	/// Index seen on the previous update; a difference means OnExitState has advanced, so
	/// IsAnimation is cleared and the next entry may start.
	/// </summary>
	int beforeAniIndex;
	/// <summary>
	/// Set once an entry has been sent to the target, so repeated IsCompletable polls do not
	/// restart it.
	/// </summary>
	bool IsAnimation;
	/// <summary>
	/// Stays true once a target has been found, which lets IsCompletable end the action if that
	/// target later becomes null or drops out.
	/// </summary>
	bool IsFindTaget;
	private AnimationChangeData animchangedata;

	public override void Setup()
	{
		base.Setup();
		curAniIndex = 0;
		beforeAniIndex = 0;
		currentAccumTime = 0f;
	}

	protected override void UpdateAction()
	{
		if (currentAccumTime <= delay)
			currentAccumTime += UnityEngine.Time.deltaTime;

		if (beforeAniIndex != curAniIndex)
		{
			IsAnimation = false;
			beforeAniIndex = curAniIndex;
		}

		if (target == null)
		{
			target = EventActionManager.instance.GetStageObjectWithTagname(objectTypes, objectTag);

			if (target != null)
			{
				IsFindTaget = true;
			}
		}
	}

	protected override bool IsCompletable()
	{
		if (currentAccumTime < delay) return false;	
		// All animations are done. The target either returns to Idle or replays the last entry.
		// With anicount zero there is no last entry to replay.
		if (curAniIndex >= anicount)
		{
			if (target != null && IsKeepLastAnimation == false)
			{
				animchangedata.SetAnimationChangeData(AnimationType.Idle, false, 1, IsKeepLastAnimationOnce);
				target.states.ExecuteState<EventAnimationState>(null, animchangedata);
			}
			else if (target != null)
			{
				if(IsKeepLastAnimationOnce == false && curAniIndex > 0)
				{
					// Example: with two entries curAniIndex is 2 here, so anitype[1] replays with
					// a repeat count of 255 and no exit callback.
					animchangedata.SetAnimationChangeData(anitype[curAniIndex -1], setIsVfx[curAniIndex - 1], 255, IsKeepLastAnimationOnce);
					target.states.ExecuteState<EventAnimationState>(null, animchangedata);
				}
			}

			return true;
		}

		// Example: with anicount 2, entry 0 starts here; when its state exits curAniIndex becomes
		// 1, the next UpdateAction clears IsAnimation, and the following poll starts entry 1.
		if (target != null && target.DropOut == false && IsAnimation == false )
		{
			IsAnimation = true;
			animchangedata.SetAnimationChangeData(anitype[curAniIndex], setIsVfx[curAniIndex], setrepeatcount[curAniIndex], IsKeepLastAnimationOnce);
			target.states.ExecuteState<EventAnimationState>(OnExitState, animchangedata);
		}
		
		if (IsFindTaget)
		{
			if (target == null)
			{
				return true;
			}
			
			if (target.DropOut == true)
			{
				return true;
			}
		}
		
		
		

		return false;
	}

	protected override void DoComplete()
	{
	}

	public override void OnSkipEventScript()
	{
		excutionMode = ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	public void OnExitState(GameState exitedState)
	{
		curAniIndex++;
	}



	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();

		setupData += GameEventParser.StrdataSpliter(anicount.ToString()); 
		
		for(int i = 0; i < anicount; i++)
		{
			setupData += GameEventParser.StrdataSpliter(((byte)anitype[i]).ToString()); 
			setupData += GameEventParser.StrdataSpliter(setrepeatcount[i].ToString());
			setupData += GameEventParser.StrdataSpliter(setIsVfx[i].ToString());
		}

		setupData += GameEventParser.StrdataSpliter(objectTypes.ToString()); 
		setupData += GameEventParser.StrdataSpliter(objectTag.ToString()); 
		setupData += GameEventParser.StrdataSpliter(IsKeepLastAnimation.ToString()); 
		setupData += GameEventParser.StrdataSpliter(IsKeepLastAnimationOnce.ToString()); 
		return setupData;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int curStrIndex = base.SelfSetupData(datas);

		anicount = GameEventParser.GetStrTypeInt(datas, curStrIndex++);

		// A negative count becomes zero, so the arrays are empty and IsCompletable goes straight
		// to the finishing branch once the delay passes.
		if (anicount <= 0) 
			anicount = 0; // 최소한의 방어용
		
		anitype = new AnimationType[anicount];
		setrepeatcount = new byte[anicount];
		setIsVfx = new bool[anicount];

		for(int i = 0; i < anicount ; i++)
		{
			anitype[i] = (AnimationType)GameEventParser.GetStrTypeByte(datas, curStrIndex++);
			setrepeatcount[i] = GameEventParser.GetStrTypeByte(datas, curStrIndex++);
			if(setrepeatcount[i] == 0)
				setrepeatcount[i] = 1; //최소한의 방어용

			setIsVfx[i] = GameEventParser.GetStrTypeBool(datas, curStrIndex++, false);

		}
		objectTypes = GameEventParser.GetStageObjectType(GameEventParser.GetStrDataCheck(datas, curStrIndex++));
		objectTag = GameEventParser.GetStrDataCheck(datas, curStrIndex++); 
		IsKeepLastAnimation = GameEventParser.GetStrTypeBool(datas, curStrIndex++, false); 
		IsKeepLastAnimationOnce = GameEventParser.GetStrTypeBool(datas, curStrIndex++, false); 
		return 0;

	}
}
