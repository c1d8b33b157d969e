public class Result_WORLDBOSS_CANCEL_RESCUE : ResultPacket
{
	/// <summary>
	/// Carries one WorldBossPacketStructure.BattleInfo, battle_info, which is null by default.
	/// </summary>
	public WorldBossPacketStructure.BattleInfo battle_info;
}
