using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Copies its four flags to every registered target and makes each re-check, so one switch drives
/// all targets.
/// </summary>
public class AwakeningSkillTargetAnimationAll : MonoBehaviour
{
	public bool playHitAll = false;					// true일 경우 Hit 애니메이션 플레이
	public bool playCriticalHitAll = false;			// true일 경우 CriticalHit 애니메이션 플레이
	public bool setHitPoseAll = false;				// true일 경우 마나어택용 Hit pose 상태 설정
	public bool setNormalPoseAll = false;			// true일 경우 평상시 pose 상태 설정.

	List<AwakeningSkillTargetAnimation> targetList = new List<AwakeningSkillTargetAnimation>();

	protected void OnEnable()
	{
		CheckAnimationAll();
	}

	/// <summary>
	/// Null targets are skipped; duplicates are added again and checked twice.
	/// </summary>
	public void AddTarget(AwakeningSkillTargetAnimation target)
	{
		if (target == null)
		{
			return;
		}

		targetList.Add(target);
	}
	

	void CheckAnimationAll()
	{
		for (int i = 0; i < targetList.Count; ++i)
		{
			AwakeningSkillTargetAnimation target = targetList[i];
			target.setHitPose = this.setHitPoseAll;
			target.setNormalPose = this.setNormalPoseAll;
			target.playHit = this.playHitAll;
			target.playCriticalHit = this.playCriticalHitAll;
			target.CheckAnimation();
		}
	}
}
