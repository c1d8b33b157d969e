using System.Collections.Generic;

/// <summary>
/// The new-marks of the lobby menus (MenuNotifyType), as EventGenerator.UpdateMenuNotify turns
/// them on and off. Create starts them anew at each login.
/// </summary>
public class MenuNotifyManager
{
	private readonly HashSet<MenuNotifyType> newMarks = new HashSet<MenuNotifyType>();

	public void Create()
	{
		newMarks.Clear();
		EventGenerator.instance.OnMenuNotify -= OnMenuNotify;
		EventGenerator.instance.OnMenuNotify += OnMenuNotify;
	}

	private void OnMenuNotify(MenuNotifyType type, bool isNew)
	{
		if (isNew)
		{
			newMarks.Add(type);
		}
		else
		{
			newMarks.Remove(type);
		}
	}
}
