/// <summary>
/// Adds the sweep ticket item on top of every inherited game result field.
/// </summary>
public class Result_SWEEP: Result_GAME_RESULT
{
	public ItemInfo						update_item = null;	// 소탕 티켓
}
