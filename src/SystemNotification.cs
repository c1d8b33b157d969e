/*
 * Holds pending system notifications in a single queue owned by one eagerly built manager, and
 * shows them through the SystemNotification window. Dequeue treats Nightmare-icon notifications
 * specially: they wait behind other notices, and they also wait while the current region is a
 * nightmare dungeon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SystemNotification
{
	#region properties
	public string title { get; private set; }
	public string body { get; private set; }
	public SystemNotificationIcon icon { get; private set; }
	#endregion properties

	#region constructors
	public SystemNotification(string title, string body, SystemNotificationIcon icon)
	{
		this.title = title;
		this.body = body;
		this.icon = icon;
	}
	#endregion constructors
}

public class SystemNotificationManager
{
	#region member variables
	private Queue<SystemNotification> _notifications = new Queue<SystemNotification>();
	private static readonly SystemNotificationManager _instance = new SystemNotificationManager();
	#endregion member variables

	#region constructors
	private SystemNotificationManager() 
	{
	}
	#endregion constructors

	#region properties
	public static SystemNotificationManager instance {
		get {
			return _instance;
		}
	}
	#endregion properties

	#region public methods
	public void Clear()
	{
		_notifications.Clear();
	}
	
	public void Enqueue(string title, string body, SystemNotificationIcon icon)
	{
		_notifications.Enqueue(new SystemNotification(title, body, icon));
	}
	
	public void Enqueue(SystemNotification nofication)
	{
		if(nofication == null)
			return;
		
		_notifications.Enqueue(nofication);
	}
	
	public SystemNotification Dequeue()
	{
		// Throws InvalidOperationException when the queue is empty, so check GetCount first.
		SystemNotification returnvalue = _notifications.Dequeue();
		
		if(returnvalue.icon == SystemNotificationIcon.Nightmare)
		{
			// If other notices are waiting, a Nightmare notice moves to the back and the next item
			// is returned as it is, without this check, even if it is Nightmare too. A Nightmare
			// notice that is alone in a nightmare region is requeued and null is returned.
			// Otherwise the lamp notification is cleared and the notice is returned.
			if( _notifications.Count > 0 )
			{
				_notifications.Enqueue(returnvalue);
				return _notifications.Dequeue();
			}
			
			if( GameRule.instance.IsNightmareDungeon(DungeonManager.instance.curRegionId) )
			{
				_notifications.Enqueue(returnvalue);
				return null;
			}
			
			DungeonNightmareManager.instance.SetNightmareLampNotify(false);
		}
		
		return returnvalue;
	}
	
	public int GetCount()
	{
		return _notifications.Count;
	}
	
	public void Notify()
	{
		SystemNotificationGUI window = GUIManager.instance.GetWindow<SystemNotificationGUI>(WindowType.SystemNotification);
		
		if(window != null)
		{
			window.Display();
		}
	}
	#endregion public methods
}
