/*
 * Base for reward popup elements. PlayDirect saves whether the tutorial button lock is on and
 * lifts it. OnCompleteDirect restores that lock, raises OnCompleteDirectionEvent and destroys the
 * element, so subclasses call base.PlayDirect before finishing through OnCompleteDirect.
 */
using UnityEngine;

public abstract class LevelUPRewardDirectBaseElement : MonoBehaviour 
{
	private bool	IsInProgressTutorial;

	public abstract RewardPopupDirectionType GetRewardPopupDirectionType();
	
	public delegate void OnCompleteRewardDirectionHandler ();
	public event OnCompleteRewardDirectionHandler OnCompleteDirectionEvent;

	public virtual void PlayDirect()
	{
		IsInProgressTutorial = TutorialManager.instance.IsLockPushButton;

		/// 튜토리얼 버튼 누르지 못하게 하는건 이쪽에서 해제해준다. 
		/// 그래서 튜토리얼쪽에서는 이프로세스를 기다려야된다. (이쪽에서 해제해줘야됨)
		if(IsInProgressTutorial)
		{
			TutorialManager.instance.SetStopPushButton(false);
		}
	}

	protected void OnCompleteDirect()
	{
		if(IsInProgressTutorial)
		{
			IsInProgressTutorial = false;
			TutorialManager.instance.SetStopPushButton(true);
		}

		// The handler is copied to a local first, so an unsubscribe between the null check and the
		// call cannot leave a null to invoke.
		OnCompleteRewardDirectionHandler onCompleteDirectionEvent = OnCompleteDirectionEvent;
		if(onCompleteDirectionEvent != null)
			onCompleteDirectionEvent();

		Destroy(this.gameObject);
	}
}
