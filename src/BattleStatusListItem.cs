using System;
using UnityEngine;

/// <summary>
/// A row of the battle status popup: the content's name and its state (a count, a fraction, a
/// time), coloured by its kind; a time row given as "hh:mm:ss" counts down while shown.
/// </summary>
public class BattleStatusListItem : MonoBehaviour
{
	[SerializeField]
	private UILabel uiContentLabel;
	[SerializeField]
	private UILabel uiInfoLabel;
	/// <summary>
	/// Info label colour per BattleStatusLabelType.
	/// </summary>
	[SerializeField]
	private Color[] labelColors;

	private bool isUpdateTime;
	private double remainSeconds;

	public void SetData(string content, string info, RegionData regionData, BattleStatusLabelType labelType, bool needUpdateTime)
	{
		uiContentLabel.text = content;
		uiInfoLabel.text = info;
		if (labelColors != null && (int)labelType < labelColors.Length)
			uiInfoLabel.color = labelColors[(int)labelType];

		TimeSpan remain = TimeSpan.Zero;
		isUpdateTime = needUpdateTime && TimeSpan.TryParse(info, out remain);
		remainSeconds = isUpdateTime ? remain.TotalSeconds : 0;
		name = regionData == null ? content : regionData.regionName;
	}

	private void Update()
	{
		if (!isUpdateTime)
			return;

		remainSeconds = Math.Max(0, remainSeconds - Time.deltaTime);
		TimeSpan remain = TimeSpan.FromSeconds(Math.Ceiling(remainSeconds));
		uiInfoLabel.text = string.Format("{0:00}:{1:00}:{2:00}", (int)remain.TotalHours, remain.Minutes, remain.Seconds);
		if (remainSeconds <= 0)
			isUpdateTime = false;
	}
}
