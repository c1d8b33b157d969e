/*
 * Shows one row of the guide detail list: the detail's headline on both labels and the selection
 * mark. The owning list window reads guidDetailInfo on click to learn which detail and list index
 * the row stands for.
 */
using UnityEngine;

public class GrowStrongDetailHelpTipElement : WindowGUI
{
	[SerializeField]
	private UILabel uiContentLabel;

	[SerializeField]
	private UILabel uiMarkContentLabel;

	[SerializeField]
	private GameObject selectMarkGo;

	public GuideDetailInfo _guidDetailInfo;

	public GuideDetailInfo guidDetailInfo { get { return _guidDetailInfo; } }

	public void SetupData(int index,GuideDetail titleInfo,bool isCheck)
	{
		string detailString = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(titleInfo.strapline));

		uiContentLabel.text = detailString;
		uiMarkContentLabel.text = detailString;
		_guidDetailInfo.currentlistIndex = index;
		_guidDetailInfo.detailInfo = titleInfo;

		SelectedButton(isCheck);
	}

	public void SelectedButton(bool isShow)
	{
		selectMarkGo.SetActive(isShow);
	}
}
