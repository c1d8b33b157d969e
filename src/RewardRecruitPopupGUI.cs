/*
 * Shows a popup for a newly recruited creature. PlayReward fills the illustration, name, job type
 * and a text for where the creature came from, then opens the window, plays an effect, runs the
 * OwnCharacter guide-quest check and advances the repeat-play manager. The popup closes in two
 * ways. One is the close button or back input, registered only while the popup is enabled. The
 * other is a repeat-play NextStep event that arrives while the popup is active. Both go through
 * ProcessClose, which closes the window first and then raises OnCloseRewardEvent.
 */
using UnityEngine;
using System.Text;

public class RewardRecruitPopupGUI : WindowGUI
{
	public delegate void OnCloseRewardHandler();
	/// <summary>
	/// Raised by ProcessClose only after CloseWindow has run, so listeners see the popup already
	/// closed.
	/// </summary>
	public event OnCloseRewardHandler OnCloseRewardEvent;

	[SerializeField] private UILabel titileLabel;
	[SerializeField] private UILabel explainRewardLabel;
	[SerializeField] private UISprite uiCreatureIllust;
	[SerializeField] private UILabel uiCreatureName;
	[SerializeField] private TypesOnOff uiJobType;
	[SerializeField] private UIButton closeButton;
	[SerializeField] private UILabel uiReviewScenario;

	protected override void Awake()
	{
		closeButton.titleText = StringTableManager.GetString(UIText.OK);
		titileLabel.text = StringTableManager.GetString(UIText.GetHero);

		uiReviewScenario.text = StringTableManager.GetString(UIText.CanReviewScenario);

		// This subscription lasts from Awake to OnDestroy, so it stays live while the popup is
		// hidden; OnRepeatPlay checks activeSelf because of that.
		EventGenerator.instance.OnRepeatPlay += OnRepeatPlay;
	}

	protected override void OnEnable()
	{
		// Paired with the removal in OnDisable, so each enable registers the click handler and the
		// back-input action exactly once.
		UIEventListener.Get(closeButton.gameObject).onClick += OnClickCloseButton;
		
		InputController.instance.PushPopup(OnClickCloseButton);
	}

	protected override void OnDisable()
	{
		// OnDisable also runs during destruction, so both references are checked before handlers
		// are removed.
		if (null != closeButton)
		{
			UIEventListener.Get(closeButton.gameObject).onClick -= OnClickCloseButton;
		}
		if (null != InputController.instance)
		{
			InputController.instance.RemoveAtPopupAction(OnClickCloseButton);
		}
	}

	protected override void OnDestroy()
	{
		EventGenerator.instance.OnRepeatPlay -= OnRepeatPlay;
	}

	public void PlayReward(InventoryCreatureData invenCretureData, RecruitType type)
	{
		// Content is filled before OpenWindow so the window is never shown empty. With a null
		// creature only the explanation label is cleared, and the window still opens with the
		// previous contents.
		SetRewardCreature(invenCretureData, type);
		OpenWindow();
		
		EffectManager.PlayUIEffect(EffectId.PVPNewSeasonOpen, gameObject);

		
		GuideQuestManager.instance.CheckQuestClear(GuideQuestSubClearType.OwnCharacter, invenCretureData, true);
		
		RepeatPlayManager.instance.ExcuteNextStep();
	}

	private void SetRewardCreature(InventoryCreatureData invenCreature, RecruitType type)
	{
		StringBuilder sB = new StringBuilder();

		explainRewardLabel.text = string.Empty;
		if (null == invenCreature)
		{
			return;
		}

		string iconName = invenCreature.illustName;
		var atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, iconName);
		uiCreatureIllust.atlas = atlas;
		uiCreatureIllust.spriteName = iconName;

		uiCreatureName.text = string.Format("{0} {1}", invenCreature.title, invenCreature.name);
		uiJobType.OnOnlyAtIndex((byte)invenCreature.jobType);

		// Expedition and every type other than DNA show the same scenario text; only DNA selects a
		// different string.
		if (type == RecruitType.Expedition)
		{
			sB.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByScenario)));
		}
		else if (type == RecruitType.DNA)
		{
			sB.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByDNA)));
		}
		else
		{
			sB.Append(string.Format(StringTableManager.GetString(UIText.GetCreatureByScenario)));
		}
		explainRewardLabel.text = sB.ToString();

		// 음성 출력
		GameRule.CreatureNumberingInfo numberingInfo = GameRule
			.GetCreatureNumbering(invenCreature.dataId);
		string voiceName = SpeakManager.GetRandomVoiceAtCreature(numberingInfo.numbering);


		// The recruit row is keyed by id minus grade plus one; for example id 105 at grade 5 looks
		// up 101. Its replay value decides whether the review-scenario label is shown.
		CreatureRecruit creatureRecruit = CreatureRecruitManager.GetData(invenCreature.id - invenCreature.grade + 1);
		if(uiReviewScenario != null)
		{
			uiReviewScenario.gameObject.SetActive (creatureRecruit.replay == 1);
		}
		
		// The voice was picked from the creature's numbering above; it plays only after every
		// label is set.
		SoundManager.instance.PlayVoice(voiceName);
	}


	void ProcessClose()
	{
		CloseWindow();
		var code = OnCloseRewardEvent;
		if (null != code) { code(); }
	}

	private void OnClickCloseButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

		ProcessClose();

		// 메인타운에서 발생한 이벤트이면 Clear 풍선 UI 보여줘야함.
		if (null == GameStage.instance)
		{
			EventGenerator.instance.ShowGuideQuestSubClearUI(GuideQuestSubClearType.OwnCharacter, false);
		}
	}

	void OnRepeatPlay(RepeatPlayEvent repeatPlayEvent)
	{
		if(repeatPlayEvent == RepeatPlayEvent.NextStep)
		{	
			// Because the subscription outlives OnDisable, a hidden popup must ignore NextStep
			// rather than close again and re-raise OnCloseRewardEvent.
			if(!gameObject.activeSelf){ return;	}
			ProcessClose();
		}
	}

}
