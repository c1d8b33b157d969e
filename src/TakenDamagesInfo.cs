/*
 * Tracks the damage one character receives during a turn, summing it per attacker in two parallel
 * lists where index i of damages belongs to index i of attackers. StartTurn has to run before
 * AddDamage, because it records the hp baseline and zeroes the running total that each AddDamage
 * classifies.
 */
using System.Collections.Generic;
using UnityEngine;

public class TakenDamagesInfo
{
	Character owner;
	int hpWhenStartingTurn;
	int totalDamageAterStartingTurn;
	// 어떤 캐릭터가 가한 부상을 입었는지 보관한다
	List<Character> attackers = new List<Character> ();
	// 무슨 캐릭터가 몇의 부상을 가했는지 보관한다.
	List<int> damages = new List<int> ();

	public DamageAmountType latestDamageAmountType { get; set; }

	public TakenDamagesInfo (Character owner)
	{
		this.owner = owner;
	}

	public void StartTurn ()
	{
		Clear ();
		hpWhenStartingTurn = owner.stats.hp;
		totalDamageAterStartingTurn = 0;
	}

	public void EndTurn ()
	{
		Clear ();
	}

	public void Clear ()
	{
		attackers.Clear ();
		damages.Clear ();
		latestDamageAmountType = DamageAmountType.NormalKill;
	}

	public void AddDamage (Character newAttacker, int newDamage)
	{
		bool addNew = false;
		for (int i = 0; i < attackers.Count; i++) {
			// If the attacker is already listed, the damage is added to its entry, so hits of 3
			// and then 4 from the same character leave one entry holding 7.
			if (attackers [i] == newAttacker) {
				damages [i] += newDamage;
				addNew = true;
				break;
			}
		}
		if (!addNew) {
			attackers.Add (newAttacker);
			damages.Add (newDamage);
		}
		totalDamageAterStartingTurn += newDamage;
		// The classification uses the hp from the start of the turn and the whole turn's total,
		// not the current hp or only this hit.
		latestDamageAmountType = GameRule.GetDamageAmountType (hpWhenStartingTurn, owner.stats.maxHp, totalDamageAterStartingTurn);
	}
}
