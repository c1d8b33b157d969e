/*
 * Holds the inspector-set references for an awakening skill effect: its Animation, an owner
 * transform and the target objects. It also holds a scale value and an end-effect type, and each
 * reference has a getter and a setter so other code can read or replace it.
 */
using UnityEngine;

public class AwakeningSkillEffectGroup : MonoBehaviour
{
	[SerializeField] private Animation	skillAnimation;
	[SerializeField] private Transform	ownerDummy;
	[SerializeField] private GameObject[] targetDummys;
	[SerializeField] public float		ownerScale = 17.1f;
	[SerializeField] public AwakeningAttackEndEffectType endEffectType = AwakeningAttackEndEffectType.BlackOut;
	
	public Animation SkillAnimation 	{ get { return skillAnimation;} }
	public void SetSkillAnimation( Animation skillAnimation) { this.skillAnimation = skillAnimation;}
	
	public Transform OwnerDummy 		{ get { return ownerDummy;} }
	public void SetOwnerDummy( Transform ownerDummy ) 		{ this.ownerDummy = ownerDummy;}
	
	public GameObject[] TargetDummys 	{ get { return targetDummys;} }
	public void SetTargetDummys( GameObject[] targetDummys ) { this.targetDummys = targetDummys;}

}
