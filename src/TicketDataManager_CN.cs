/*
 * Inherits all members of TicketDataManager without adding any.
 */
using UnityEngine;

public class TicketDataManager_CN : TicketDataManager  {
	
}
