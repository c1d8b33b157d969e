using System;
using UnityEngine;

/// <summary>
/// The player's flying ship in the world boss voyage: its hp, part levels and the bonuses they
/// give in battle, and the timed repair under way.
/// </summary>
public class WorldBossShipInfo
{
	/// <summary>
	/// The battle bonuses of the ship's parts: each part adds level x its table factor to the
	/// bonus its type names (types 1, 2, 3 in this order).
	/// </summary>
	public class PartsMasteryPower
	{
		public float playerHPUpRate;
		public float crystalRecoverMpUpConst;
		public float awakeningSkillCooltimeDown;
	}

	public int currentShipHp { get; private set; }
	public int maxShipHp { get; private set; }
	/// <summary>The ship hp a practice battle starts with.</summary>
	public int practiceShipHp;
	public int[] partLevel { get; private set; }
	public bool isRepairing { get; private set; }
	public DateTime repairStartTime { get; private set; }
	public DateTime repairEndTime { get; private set; }

	private readonly PartsMasteryPower _partsMasteryPower = new PartsMasteryPower();
	public PartsMasteryPower partsMasteryPower
	{
		get { return _partsMasteryPower; }
	}

	public WorldBossShipInfo()
	{
		partLevel = new int[0];
	}

	public void SetData(WorldBossPacketStructure.ShipInfo info)
	{
		currentShipHp = info.ship_hp;
		maxShipHp = info.max_ship_hp;
		partLevel = info.part_level ?? new int[0];
		isRepairing = info.is_repairing;
		repairStartTime = info.repair_start_date;
		repairEndTime = info.repair_end_date;
		UpdatePartsMasteryPower();
	}

	private void UpdatePartsMasteryPower()
	{
		_partsMasteryPower.playerHPUpRate = 0f;
		_partsMasteryPower.crystalRecoverMpUpConst = 0f;
		_partsMasteryPower.awakeningSkillCooltimeDown = 0f;
		foreach (ExpeditionPartTable part in ExpeditionPartTableManager.instance.data)
		{
			int index = part.row - 1;
			if (index < 0 || index >= partLevel.Length)
				continue;
			float value = part.partFactor * partLevel[index];
			switch (part.type)
			{
			case 1: _partsMasteryPower.playerHPUpRate += value; break;
			case 2: _partsMasteryPower.crystalRecoverMpUpConst += value; break;
			case 3: _partsMasteryPower.awakeningSkillCooltimeDown += value; break;
			}
		}
	}

	public bool IsFullHP
	{
		get { return currentShipHp >= maxShipHp; }
	}

	/// <summary>A timed repair begun before this cycle started, still to be settled.</summary>
	public bool IsPreCycleReapaing(DateTime cycleStartDate)
	{
		return isRepairing && repairStartTime < cycleStartDate;
	}

	/// <summary>
	/// The hp the ship has once the repairs finished so far are counted: one repair of
	/// repairHpRate x max hp each repairMinutes since the repair began.
	/// </summary>
	public int GetExpectedRepairedHP(int repairMinutes, float repairHpRate)
	{
		if (!isRepairing || repairMinutes <= 0)
			return currentShipHp;
		int repairs = (int)(UtilFunc.GetUtcNow().Subtract(repairStartTime).TotalMinutes / repairMinutes);
		int hp = currentShipHp + Mathf.FloorToInt(repairs * repairHpRate * maxShipHp);
		return Mathf.Clamp(hp, currentShipHp, maxShipHp);
	}

	public Color colorOfCurrentShipHp
	{
		get { return colorOfRepairExpectedShipHp(currentShipHp); }
	}

	/// <summary>Green above half, yellow above a fifth, red below.</summary>
	public Color colorOfRepairExpectedShipHp(int hp)
	{
		float rate = maxShipHp > 0 ? (float)hp / maxShipHp : 0f;
		if (rate > 0.5f)
			return new Color(0f, 1f, 0f);
		if (rate > 0.2f)
			return new Color(1f, 0.92f, 0.016f);
		return new Color(1f, 0f, 0f);
	}
}
