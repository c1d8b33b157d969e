/*
 * Result holding a list of integer level-up bonus values.
 */
using System.Collections.Generic;

public class Result_REQ_LEVELUP_BONUS : ResultPacket
{
	public List<int> levelup_bonus = null;
}
