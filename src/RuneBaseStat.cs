/*
 * Holds a rune's nine stat bonuses, each its table base value plus the enchant table value for its
 * enchant count, readable by a fixed index.
 */
using UnityEngine;
using System;

public class RuneBaseStat
{
	public float hpRuneBonus;
	public float apRuneBonus;
	public float masteryRuneBonus;
	
	public float crRuneBonus;
	public float drRuneBonus;
	public float dgrRuneBonus;
	public float hrRuneBonus;

	public float carRuneBonus;
	public float cadrRuneBonus;

	public RuneBaseStat ()
	{

	}

	public void BuildBaseStat(RuneTable RuneTable , int enchantCount)
	{
		// The enchant row is looked up by slot, type, enchant count and grade.
		RuneEnchantStat runeEnchantStat = RuneEnchantStatManager.GetDataAsKind(RuneTable.runeSlot, RuneTable.runeType, enchantCount, RuneTable.runeGrade);
		if (runeEnchantStat == null)
		{
			string message = string.Format("Not exist EnchantData table(RuneKind({0}), enchaneCount({1}), RuneGrade({2})) from RuneTable : {3}", RuneTable.runeType.ToString(), enchantCount.ToString(), RuneTable.runeGrade.ToString(), RuneTable.runeId.ToString("X"));
			// With no row the method returns, and the fields keep whatever values they held
			// before.
			return;
		}

		// Negative enchant values are floored at 0: base 100 with enchant -5 gives 100, and with
		// enchant 20 gives 120.
		this.hpRuneBonus = RuneTable.baseHp + Math.Max(0, runeEnchantStat.hp);
		this.apRuneBonus = RuneTable.baseAp + Math.Max(0, runeEnchantStat.ap);
		this.masteryRuneBonus = RuneTable.baseMastery + Mathf.Max(0, runeEnchantStat.mastery);

		this.crRuneBonus = RuneTable.baseCr + Mathf.Max(0.0f, runeEnchantStat.cr);
		this.drRuneBonus = RuneTable.baseDr + Mathf.Max(0.0f, runeEnchantStat.dr);
		this.dgrRuneBonus = RuneTable.baseDgr + Mathf.Max(0.0f, runeEnchantStat.dgr);
		this.hrRuneBonus = RuneTable.baseHr + Mathf.Max(0.0f, runeEnchantStat.hr);
		this.carRuneBonus = RuneTable.baseCar + Mathf.Max(0.0f, runeEnchantStat.car);
		this.cadrRuneBonus = RuneTable.baseCadr + Mathf.Max(0.0f, runeEnchantStat.cadr);
	}
	public float GetValueAtIndex(int statIndex)
	{
		// Index order is hp, ap, mastery, cr, dr, dgr, hr, car, cadr for 0 to 8; any other index
		// gives 0.
		switch(statIndex)
		{
			case 0:
				return hpRuneBonus;
			case 1:
				return apRuneBonus;
			case 2:
				return masteryRuneBonus;
			case 3:
				return crRuneBonus;
			case 4:
				return drRuneBonus;
			case 5:
				return dgrRuneBonus;
			case 6:
				return hrRuneBonus;
			case 7:
				return carRuneBonus;
			case 8:
				return cadrRuneBonus;
			default:
				break;
		}
		return 0;
	}
}
