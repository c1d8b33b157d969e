/*
 * Runs a single iTween animation, or a camera ortho-size ease, on a configured object once the
 * delay has passed. IsCompletable drives everything: it counts up to the delay, then TweeningAct
 * merges the stored parameters with ease, loop, time and an oncomplete callback and calls the
 * matching iTween method. Completion comes from TweeningActionNotifier on the target when iTween
 * reports the end, or from a fallback countdown in UpdateAction, whichever fires first.
 * CameraOrthoSize bypasses iTween and eases the camera each frame in DoCameraTween.
 */
using System.Collections;
using UnityEngine;

public class TweeningAction : EventAction 
{
	delegate void TweeningMethod(ObjectParam tweeningObject, Hashtable args);

	//=====================================================================
	// Private Member Variables
	//=====================================================================
	[SerializeField]
	ObjectParam _tweeningObject;
	ObjectParam tweeningObject
	{
		get
		{
			return _tweeningObject;
		}
		set
		{
			_tweeningObject = value;
		}
	}

	[SerializeField]
	TweeningType tweeningType;
	[SerializeField]
	iTween.EaseType easeType = iTween.EaseType.linear;
	[SerializeField]
	iTween.LoopType loopType;
	[SerializeField]
	float tweeningTime = 1.0F;
	[SerializeField]
	TweeningParam tweeningParam;

	[SerializeField]
	GameObject lookAtObject = null;

	[SerializeField]
	string setTweeningObjectName;

	bool IsStartTweening = false;
	bool IsComplete = false;
	bool IsSetupComplete = false;

	/// <summary>
	/// Turns on the fallback countdown that completes the action even if the iTween callback never
	/// arrives.
	/// </summary>
	bool IsTweeningReduceAtive = false;
	float tweeningforceTime = 0.0f;

	//=====================================================================
	TweeningActionNotifier notifier;
	/// <summary>
	/// The target ortho size, captured once when the camera tween starts.
	/// </summary>
	float tweenCameraScale;

	bool IsMovement()
	{
		// MoveToCenter is not counted here, so a look target is added only for MoveTo and MoveAdd.
		return tweeningType == TweeningType.MoveTo || tweeningType == TweeningType.MoveAdd;
	}

	//=====================================================================
	// 최초 초기화
	public override void Awake()
	{
		base.Awake();
	}

	//=====================================================================
	// 재설정
	public override void Setup()
	{
		// The flags are reset so the same action can start its tween again.
		base.Setup();
		IsComplete = false;
		IsStartTweening = false;
		IsTweeningReduceAtive = false;
		IsSetupComplete = true;
	}

	//=====================================================================
	public override void SelfDestroyScript()
	{
		if (tweeningParam != null)
		{
			tweeningParam.SelfDestroyScript();
		}

		if (tweeningObject != null)
		{
			tweeningObject.SelfDestroyScript();
		}
		
		base.SelfDestroyScript();
	}

	//============================================================
	protected override void UpdateAction()
	{
		// The delay timer runs only until the tween starts; IsCompletable resets it to 0 at that
		// moment.
		if (IsStartTweening == false)
		{
			currentAccumTime += Time.deltaTime;
		}

		// tweeingTime보다 길어질 경우 강제로 끌낸다.
		if(IsTweeningReduceAtive == true && IsComplete == false)
		{
			// The fallback countdown: a tweeningTime of 1.0 gives 1.1 s, after which the action
			// completes through the notifier path.
			tweeningforceTime -= Time.deltaTime;

			if(tweeningforceTime <= 0.0f)
			{
				notifier = tweeningObject.selectedObject.GetComponent<TweeningActionNotifier>();
				OnCompleteObjectTweening(notifier);
			}
		}
	}
	//============================================================
	protected override bool IsCompletable()
	{
		// The camera tween has its own start and finish logic and never reaches TweeningAct.
		if (tweeningType == TweeningType.CameraOrthoSize)
		{
			if (DoCameraTween() == true)
			{
				return true;
			}

			return false;
		}

		if (IsStartTweening == true)
		{
			return IsComplete;
		}

		if (currentAccumTime >= delay)
		{
			currentAccumTime = 0.0f;
			IsStartTweening = true;

			IsTweeningReduceAtive = true;
			// A 0.1 s margin beyond the tween time gives iTween's own callback the first chance to
			// finish the action.
			tweeningforceTime = tweeningTime + 0.1f;

			TweeningAct();
		}

		return IsComplete;
	}


	//============================================================
	protected void TweeningAct()
	{
		// The existing notifier is reused or a new one is added. Unsubscribing before subscribing
		// keeps exactly one handler on a reused notifier.
		notifier = tweeningObject.selectedObject.GetComponent<TweeningActionNotifier>();

		if (notifier == null)
		{
			notifier = tweeningObject.selectedObject.AddComponent<TweeningActionNotifier>();
		}

		notifier.notifiee = this;
		notifier.OnCompleteEvent -= OnCompleteObjectTweening;
		notifier.OnCompleteEvent += OnCompleteObjectTweening;

		// These keys are added with Hashtable.Add, so the stored parameters must not already hold
		// any of them, or Add throws.
		Hashtable tweningParamHashTable = tweeningParam.parameters as Hashtable;

		tweningParamHashTable.Add("easetype", easeType);
		tweningParamHashTable.Add("looptype", loopType);
		tweningParamHashTable.Add("delay", 0);
		tweningParamHashTable.Add("time", tweeningTime);
		// iTween sends OnCompleteTweening to the target object with this action as the argument,
		// which reaches TweeningActionNotifier.
		tweningParamHashTable.Add("oncomplete", "OnCompleteTweening");
		tweningParamHashTable.Add("oncompletetarget", tweeningObject.selectedObject);
		tweningParamHashTable.Add("oncompleteparams", this);

		if (IsMovement() && lookAtObject)
			tweningParamHashTable.Add("looktarget", lookAtObject.transform);

		switch (tweeningType)
		{
			case TweeningType.MoveTo:
			case TweeningType.MoveToCenter:
				iTween.MoveTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.MoveAdd:
				iTween.MoveAdd(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.RotateTo:
				iTween.RotateTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.RotateAdd:
				iTween.RotateAdd(tweeningObject.selectedObject, tweningParamHashTable);
				break;


			case TweeningType.ScaleTo:
				iTween.ScaleTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.ScaleAdd:
				iTween.ScaleAdd(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.PunchPosition:
				iTween.PunchPosition(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.PunchRotation:
				iTween.PunchRotation(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.PunchScale:
				iTween.PunchScale(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.ShakePosition:
				iTween.ShakePosition(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.ShakeRotation:
				iTween.ShakeRotation(tweeningObject.selectedObject, tweningParamHashTable);
				break;
			case TweeningType.ShakeScale:
				iTween.ShakeScale(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.LookTo:
				iTween.LookTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.ColorTo:
				iTween.ColorTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.FadeTo:
				iTween.FadeTo(tweeningObject.selectedObject, tweningParamHashTable);
				break;

			case TweeningType.CameraFadeTo:
				iTween.CameraFadeAdd();
				iTween.CameraFadeTo(tweningParamHashTable);
				break;
		}
	}

	//============================================================
	bool DoCameraTween()
	{
		if (currentAccumTime < delay) return false;

		GameCamera cachedCamera = GameCamera.instance;

		if (cachedCamera == null) return false;

		if (IsStartTweening == false)
		{
			// If the parameter is not a TweeningScaleParam, the tween never starts and this
			// returns false on every frame.
			TweeningScaleParam cameraScaleData = tweeningParam as TweeningScaleParam;

			if (cameraScaleData == null) return false;

			IsStartTweening = true;

			tweenCameraScale = cameraScaleData.scaleValue;
		}

		// FloatUpdate moves the size toward the target at speed 1/tweeningTime; for example, a
		// tweeningTime of 2 gives speed 0.5.
		cachedCamera.SetOrthoSize(iTween.FloatUpdate(cachedCamera.orthoSize, tweenCameraScale, 1.0f / tweeningTime));

		float farEnough = Mathf.Abs(cachedCamera.orthoSize - tweenCameraScale);

		// The tween finishes within 0.01 of the target; for example, with a target of 5, a size of
		// 5.008 completes it.
		if (farEnough <= 0.01f)
		{
			IsComplete = true;
			return IsComplete;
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
	public override void ExecuteAction()
	{
		base.ExecuteAction();
	}
	//============================================================
	void OnCompleteObjectTweening(TweeningActionNotifier notifiers)
	{
		// Either the notifier event or the fallback countdown marks the action complete and then
		// destroys the notifier component.
		IsComplete = true;

		if(notifier != null)
		{
			UtilFunc.Destroy(notifiers);
		}
	}

	//============================================================
	// To Server
	//============================================================
	public override string ExtractionSetupDataToStr()
	{
		string str = base.ExtractionSetupDataToStr();
		// The write order matches SelfSetupData; lookAtObject and setTweeningObjectName are not
		// included in the string.
		str += GameEventParser.StrDataObjectPram(tweeningObject);
		str += GameEventParser.StrdataSpliter(tweeningType.ToString());
		str += GameEventParser.StrdataSpliter(easeType.ToString());
		str += GameEventParser.StrdataSpliter(loopType.ToString());
		str += GameEventParser.StrdataSpliter(tweeningTime.ToString());
		str += GameEventParser.StrDataTweeningObjectParam(tweeningParam);

		return str;
	}

	public override int SelfSetupData(params string[] datas)
	{
		int idx = base.SelfSetupData(datas);
		// The object parameter and the tween parameter advance idx themselves through ref, so the
		// reads between them continue from the right slot.
		GameEventParser.CreateParamData(datas, gameObject, ref idx, ref _tweeningObject);
		tweeningType = GameEventParser.GetMoveType(GameEventParser.GetStrDataCheck(datas, idx++));
		easeType = GameEventParser.GetEaseType(GameEventParser.GetStrDataCheck(datas, idx++));
		loopType = GameEventParser.GetLoopType(GameEventParser.GetStrDataCheck(datas, idx++));
		tweeningTime = GameEventParser.GetStrTypeFloat(datas, idx++);
		GameEventParser.CreateTweenParam(datas, ref idx, gameObject, ref tweeningParam);
		
		return 0;
	}
}
