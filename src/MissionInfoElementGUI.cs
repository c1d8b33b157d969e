using UnityEngine;

/// <summary>
/// One sub mission line of the pause screen's mission info.
/// </summary>
public class MissionInfoElementGUI : MonoBehaviour
{
	[SerializeField]
	private UILabel uiContentLabel;

	public void SetSubMissionContent(string content)
	{
		uiContentLabel.text = content;
	}
}
