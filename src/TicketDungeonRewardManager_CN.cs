/*
 * Inherits all members of TicketDungeonRewardManager without adding any.
 */
using UnityEngine;

public class TicketDungeonRewardManager_CN : TicketDungeonRewardManager  {
	
}
