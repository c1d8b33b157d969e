/*
 * Player AI for defense play that can also aim at a map object from the stage's map-object camp.
 * When the inherited cognition check finds nothing, it looks up and caches a map object,
 * optionally matched by tag. Attack search first tries a phase built from the opponents together
 * with that object, then falls back to the inherited player search.
 */
using UnityEngine;


public class PlayerDefenseAI : PlayerAI
{
	/// <summary>
	/// An empty tag means the camp's first map object is the target.
	/// </summary>
	string					targetTag					= string.Empty;
	MapObject				targetMapObject				= null;

	public PlayerDefenseAI (Character owner) : base(owner, false) {
		targetTag = string.Empty;
	}

	public PlayerDefenseAI (Character owner, string tag) : base(owner, false) {
		targetTag = tag;
	}

	protected override bool PossibleCognitionRange(bool IsAllSkillAlly)
	{
		if (base.PossibleCognitionRange(IsAllSkillAlly))
			return true;
		// Success here depends only on finding a map object, and the object found is cached for
		// EnableUseSkillToTarget.
		targetMapObject = FindTargetMapObject();
		if (targetMapObject == null)
			return false;
		return true;
	}

	MapObject FindTargetMapObject()
	{
		Camp targetCamp = GameStage.instance.mapobjCamp;
		if (targetCamp != null && targetCamp.Count > 0)
		{
			if (string.IsNullOrEmpty(targetTag))
				return targetCamp[0] as MapObject; // 지정 태그가 없다면 대상은 1개 임으로

			// Matches gametag exactly; when no object matches, null is returned.
			foreach (MapObject mapobj in targetCamp)
			{
				if(targetTag.Equals(mapobj.gametag))
					return mapobj;
			}
		}
		return null;
	}

	protected override void MoveEnableToTile()
	{
		base.MoveEnableToTile();
	}

	protected override bool EnableUseSkillToTarget(int skillIdx, bool useportal)
	{
		// Looks the object up lazily when cognition has not cached one yet.
		if (targetMapObject == null)
			targetMapObject = FindTargetMapObject();
		
		aiStatePhaseCtrl.SetState(new AIStatePhaseFindAttackDefensePlayer(skillIdx, randagrorate, owner.opponentCamp, GameStage.instance.mapobjCamp, targetMapObject));
		aiStatePhaseCtrl.Execute(this);
		if (aiStatePhaseCtrl.IsExecuted())
			return true;

		return base.EnableUseSkillToTarget(skillIdx, useportal);
	}

	protected override bool NormalStateFindTakeSkillTarget(bool useportal)
	{
		return base.NormalStateFindTakeSkillTarget(useportal);
	}
}
