/*
 * Builds dungeon sweep request packets: TOG event packet types when the dungeon's region is a TOG
 * event region, and ordinary dungeon sweep types otherwise. The dungeon from the last
 * createSweepPacktet call is stored. The restore and result methods branch on that dungeon's
 * region, so they must follow that call for the same dungeon.
 */
using UnityEngine;
using HiddenObjectGameCommon;
using UnityEngine.UI;

public class DungeonSweepPackgetFactory
{
	#region Variables Singleton
	private static readonly DungeonSweepPackgetFactory _instance = new DungeonSweepPackgetFactory();
	public static DungeonSweepPackgetFactory instance
	{
		get { return _instance; }
	}
	#endregion
	
	private DungeonData currentDgData ;

	public DungeonSweepPackgetFactory()
	{

	}

	public Packet_SWEEP createSweepPacktet(DungeonData dgData, int activeTeamIndex, long[] attackTeams, int sweepCount)
	{
		// Stored so that restoreSendPacket and createResultPacket pick the matching packet types.
		// Both branches send the dungeon id as uppercase hex.
		currentDgData = dgData;
		if(GameRule.instance.IsTOGEventRegion(dgData.regionId))
		{
			 
			return new Packet_TOG_SWEEP_GAME()
			{
				dg_code = string.Format("{0:X}",dgData.dgId),
				active_slot = (short)activeTeamIndex,
				attack_team = attackTeams,
				sweep_count = sweepCount,
			};
		}
		else
		{
			return new Packet_DUNGEON_SWEEP()
			{
				dg_code = string.Format("{0:X}", dgData.dgId),
				active_slot = (short)activeTeamIndex,
				attack_team = attackTeams,
				sweep_count = sweepCount,
			};
		}
	}

	public Packet_SWEEP restoreSendPacket(string postString)
	{
		if(GameRule.instance.IsTOGEventRegion(currentDgData.regionId))
		{
			Packet_TOG_SWEEP_GAME game =  UtilFunc.JsonDeserialize<Packet_TOG_SWEEP_GAME>(postString);
			return game;
		}
		else
		{
			Packet_DUNGEON_SWEEP game =  UtilFunc.JsonDeserialize<Packet_DUNGEON_SWEEP>(postString);
			return game;
		}
	}
	
	public Result_SWEEP createResultPacket(Packet_SWEEP sendPacket, string responseString)
	{
		if(GameRule.instance.IsTOGEventRegion(currentDgData.regionId))
		{
			Result_TOG_SWEEP_GAME game =  NetworkManager.ParseRecievePacket<Result_TOG_SWEEP_GAME>(sendPacket, responseString);
			return game;
		}
		else
		{
			Result_DUNGEON_SWEEP game =  NetworkManager.ParseRecievePacket<Result_DUNGEON_SWEEP>(sendPacket, responseString);
			return game;
		}
	}

	
}
