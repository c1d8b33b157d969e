using UnityEngine;

/// <summary>
/// Shows a region's event on the world map and the pause window: the event running there now, or
/// else the next one, with its description and its hours; hidden when the region has none.
/// </summary>
public class EventRegionInfoUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiEventDesc;

	[SerializeField]
	private UILabel uiEventTime;

	public void SetEventRegion(int regionId)
	{
		EventTimeLineType timeLineType;
		GameEventInfo eventInfo = EventManager.instance.GetNearEvent(regionId, out timeLineType);
		if (eventInfo == null)
		{
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		if (uiEventDesc != null)
		{
			uiEventDesc.text = eventInfo.tooltip;
		}
		if (uiEventTime != null)
		{
			uiEventTime.text = string.Format("{0:HH:mm} ~ {1:HH:mm}", eventInfo.nextStartTime.ToLocalTime(), eventInfo.nextEndTime.ToLocalTime());
		}
	}
}
