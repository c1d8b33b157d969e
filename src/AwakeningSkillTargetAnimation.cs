/*
 * Plays hit, critical-hit and held-pose animations on one target's ResourceTemplate, chosen by
 * four public flags. AddTargetTemplate binds the template, and CheckAnimation runs on enable or
 * when called directly. It first applies the pose flags and records the result in poseHit, then
 * plays a hit clip whose queued follow-up depends on poseHit. With no template bound the animation
 * calls do nothing, but poseHit still changes.
 */
using UnityEngine;


public class AwakeningSkillTargetAnimation : MonoBehaviour
{
	public bool playHit = false;					// true일 경우 Hit 애니메이션 플레이
	public bool playCriticalHit = false;			// true일 경우 CriticalHit 애니메이션 플레이
	public bool setHitPose = false;					// true일 경우 마나어택용 Hit pose 상태 설정
	public bool setNormalPose = false;				// true일 경우 평상시 pose 상태 설정.

	ResourceTemplate	targetTemplate;
	
	public bool	poseHit = false;

	protected void OnEnable()
	{
		CheckAnimation();
	}

	public void AddTargetTemplate(GameObject target)
	{
		// A target without a ResourceTemplate keeps the earlier binding.
		ResourceTemplate targetResourceTemplate = target.GetComponent<ResourceTemplate>();
		if (targetResourceTemplate == null)
		{
			return;
		}

		targetTemplate = targetResourceTemplate;
	}
	
	public void CheckAnimation()
	{
		if (setHitPose == true) // Hit한 상태로
		{
			if (setNormalPose == true) { /* 일어날 수 없는 상황이나.. 오류에 대처하기 위해 Hit를 우선한다 */}
			// The pose is snapped only when no hit clip follows; otherwise the hit playback queues
			// the pose after the hit.
			if (IsRequestingHitAnimation() == true)
			{
				SetHitPose(true);
			}
			poseHit = true;
		}
		else if (setNormalPose == true) // 평상시로
		{
			if (IsRequestingHitAnimation() == true)
			{
				SetHitPose(false);
			}
			poseHit = false;
		}
	
		if (playHit == true) // Hit 애니메이션 플레이
		{
			if (playCriticalHit == true) { /* 일어날 수 없는 상황이나.. 오류에 대처하기 위해 Hit를 우선한다 */}
			PlayHitAnimation(false);
		}
		else if (playCriticalHit == true)
		{
			PlayHitAnimation(true);
		}
	}
	

	bool IsRequestingHitAnimation()
	{
		return ( playHit == false && playCriticalHit == false ) ? true : false;
	}

	private	void PlayHitAnimation(bool isCritical)
	{
		if (targetTemplate == null) {
			return;
		}
		
		// Hit1 is the critical clip, Hit0 the normal one.
		AnimationType anim = ( isCritical == true )? AnimationType.Hit1 : AnimationType.Hit0;
		
		// Hit
		GameStateWithAsset.DoPlayAnimation(targetTemplate.gameObject, targetTemplate.GetAnimationName(anim), WrapMode.Once, false);
	
		if ( poseHit == true ) {
			string PoseAnimationName =  targetTemplate.GetAnimationName(AnimationType.Pose0);
			AnimationState as_Pose = targetTemplate.animation[PoseAnimationName];
			if (as_Pose == null)
			{
				return;
			}
			// The pose is queued behind the hit and frozen at 0.2 seconds by zero speed, so the
			// target holds that frame.
			AnimationState newAS = targetTemplate.animation.PlayQueued(PoseAnimationName, QueueMode.CompleteOthers);
		
			newAS.wrapMode = WrapMode.Once;
			newAS.time = 0.2f;
			newAS.speed = 0.0f;
			
		} else {
			string	IdleAnimationName =  targetTemplate.GetAnimationName(AnimationType.Idle);
			AnimationState as_Idle = targetTemplate.animation[IdleAnimationName];
			if (as_Idle == null)
			{
				return;
			}
			
			// Without the hit pose, idle is queued behind the hit and loops.
			AnimationState newAniState = targetTemplate.animation.PlayQueued(IdleAnimationName, QueueMode.CompleteOthers);
			newAniState.wrapMode = WrapMode.Loop;
		}
		return;
	}
	
	void SetHitPose(bool hitPose)
	{
		if(targetTemplate == null) {
			return;
		}
		
		string PoseAnimationName =  targetTemplate.GetAnimationName(AnimationType.Pose0);		// Pose0 cooresponds to HitPose (Mana_Attack)
		AnimationState as_Pose = targetTemplate.animation[PoseAnimationName];
		if (as_Pose == null)
		{
			return;
		}
		
		if ( hitPose == true ) 
		{	
			// Snap to the pose.
			targetTemplate.animation.Stop();
			as_Pose.enabled = true;
			as_Pose.weight = 1.0f;
			// Stop, enable at full weight, Sample, then disable: the frame at 20% of the clip is
			// applied once and nothing keeps playing, so the target stays posed.
			as_Pose.normalizedTime = 0.2f;
			targetTemplate.animation.Sample(); // apply pose
			as_Pose.enabled = false;
		}
		else if ( hitPose == false )
		{		
			// Play idle
			GameStateWithAsset.DoPlayAnimation(targetTemplate.gameObject, targetTemplate.GetAnimationName(AnimationType.Idle), WrapMode.Loop, false);
		}
	}
}
