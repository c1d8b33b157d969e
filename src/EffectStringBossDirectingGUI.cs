using UnityEngine;

/// <summary>
/// Boss entrance caption: the string of the given id, with the boss's name put in its place.
/// </summary>
public class EffectStringBossDirectingGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiMessageLabel;

	public void UpdateData(int stringDataId, string monsterName)
	{
		uiMessageLabel.text = string.Format(StringTableManager.GetStringAtValue(stringDataId), monsterName);
	}
}
