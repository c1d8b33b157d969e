/*
 * A neutral map character that is nobody's ally and opposes every Player and Monster. Init keeps
 * the creature row itself and builds an NpcDataContainer and an NpcAI from it.
 */
using UnityEngine;

public class Npc : Character
{
	public CreatureData odata { get; private set; }

#region INTERFACE_IMPLEMENTATION
	public override bool IsAlly(Character rhs)
	{
		return false;
	}

	public override bool IsOpponent(Character rhs)
	{
		return rhs is Player || rhs is Monster;
	}
#endregion
#region Init & Update
	public override void Init(CreatureData odata)
	{
		// base.Init receives null; the row goes only to odata and NpcDataContainer.
		base.Init(null);

		this.odata = odata;
		stats = new StatContainer(this);
		data = new NpcDataContainer(this, odata);
		assets = new CharacterAsset(this);
		ai = new NpcAI(this);

		// 캐릭터 스킬 초기화
		for (int i = 0; i < 5; i++)
		{
			skills.AddSkill(data.skillId(i));
		}
	}

	protected override void Awake()
	{
		characterType = CharacterType.Npc;
	}

	protected override void OnDestroy()
	{
		// call core method
		base.OnDestroy();
	}

	/// <summary>
	/// Empty, so dying runs no die handler work here.
	/// </summary>
	public override void CallDieHandler()
	{
	}

	public override void CallDeadHandler()
	{
		// Clears status effects of every container type, then destroys the game object immediately
		// rather than at the end of the frame.
		effects.RemoveAllEffects(StatusEffectContainerType.All);
		DestroyImmediate(gameObject);
	}

	public override void StartGame()
	{
	}

	public override void StartAction()
	{
		// call core method
		base.StartAction();
	}

	public override void EndAction()
	{
		// call core method
		base.EndAction();
	}
#endregion

	protected override void RemoveAllEvents()
	{
		base.RemoveAllEvents();
	}
}
