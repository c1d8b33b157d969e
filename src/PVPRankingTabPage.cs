using UnityEngine;

/// <summary>
/// The ranking tab of the PVP window. Its view buttons (one per PVPRankType, in that order) pick
/// the whole, friend or past ranking; the page's notice follows the view shown.
/// </summary>
public class PVPRankingTabPage : PVPSubTabPage
{
#pragma warning disable 649
	[SerializeField] private UILabel uiNotice;
	[SerializeField] private SpriteOnOff[] uiViewButtons;
#pragma warning restore 649

	private PVPRankType viewType = PVPRankType.WholeRanking;

	protected override void Awake()
	{
		base.Awake();
		for (int i = 0; i < uiViewButtons.Length; i++)
			UIEventListener.Get(uiViewButtons[i].gameObject).onClick += OnViewButton;
	}

	public void SetNoticeTextByViewType()
	{
		uiNotice.text = StringTableManager.GetString(viewType == PVPRankType.PastRanking ? UIText.PVPPastRankingNotice : UIText.PVPNotice);
	}

	private void OnViewButton(GameObject go)
	{
		int index = System.Array.FindIndex(uiViewButtons, button => button.gameObject == go);
		if (index < 0)
			return;

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		viewType = (PVPRankType)index;
		for (int i = 0; i < uiViewButtons.Length; i++)
			uiViewButtons[i].state = i == index ? ButtonState.On : ButtonState.Off;
		SetNoticeTextByViewType();
	}
}
