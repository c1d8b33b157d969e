using System;

/// <summary>
/// One side menu button as the server's side menu table sends it: its lobby slot (menu_order, from
/// LobbyButtonOrder.NotifyCenter up) and the period it shows in, both ends included.
/// </summary>
public class SideMenuControlTable
{
	public int menu_order;
	public DateTime start_date;
	public DateTime end_date;
}
