/*
 * Options page of the pause screen, where each setting is a group of toggles whose checked index
 * is kept in GameConfig. The settings are BGM, sound effects, voice, shake, graphics quality,
 * frame rate, dungeon UI side and awakening-skill skip. Start fills every label from the string
 * table, attaches one Update handler to each toggle of a group, and then switches on the toggle at
 * the index already stored in GameConfig; OnDestroy removes the same handlers. Each handler finds
 * the first checked toggle in its group, writes that index to GameConfig, applies any immediate
 * effect and plays the OK touch sound. The awakening-skip toggle is re-synced from config on every
 * OnEnable, and a voice-patch callback re-syncs the voice toggle after a download.
 */
using UnityEngine;
using System.Collections.Generic;

public class PauseInOption : OptionSubTabPage
{
	/// <summary>
	/// Two toggles: index 0 is labelled No and index 1 Ok, and the checked index is stored as
	/// optoinSoundBGM.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleSoundBGM;

	[SerializeField]
	protected UILabel[] uiToggleSoundBGMText;

	/// <summary>
	/// Same No/Ok layout as the BGM group; the checked index is stored as optionSoundEffect.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleSoundEffect;

	[SerializeField]
	protected UILabel[] uiToggleSoundEffectText;

	/// <summary>
	/// No/Ok pair whose checked index is stored as optoinSoundSpeak; UpdateUI also checks it from
	/// the current voice language.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleLanguageVoice;

	[SerializeField]
	protected UILabel[] uiToggleLanguageVoiceText;

	/// <summary>
	/// No/Ok pair whose checked index is stored as optionShake.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleShake;

	[SerializeField]
	protected UILabel[] uiToggleShakeText;

	/// <summary>
	/// Three toggles labelled low, middle and high; the checked index becomes optionGraphicQuality.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleGraphicsQauilty;

	[SerializeField]
	protected UILabel[] uiToggleGraphicsQaultyText;

	/// <summary>
	/// Three toggles labelled low, middle and high; the checked index becomes optionGraphicFrame.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleGraphicsFrame;

	[SerializeField]
	protected UILabel[] uiToggleGraphicsFrameText;

	/// <summary>
	/// Index 0 is labelled left and index 1 right; the checked index becomes optionDungeonUI.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiDungeonUIMode;

	[SerializeField]
	protected UILabel[] uiDungeonUIModeText;

	[SerializeField]
	protected UIScrollView uiTabScrollView;

	/// <summary>
	/// Index 0 is labelled skip yes and stores isShowAwakeningSkill false, index 1 is labelled skip
	/// no and stores true; every use of this group and its labels is null-checked.
	/// </summary>
	[SerializeField]
	protected UIToggle[] uiToggleAwakenSkipMode;

	[SerializeField]
	protected UILabel[] uiToggleAwakenSkipModeText;

	[SerializeField]
	protected UILabel uiToggleAwakenSkippModeTitle;

	[SerializeField]
	protected GameObject awakenSkipModeOptionParents;

	[SerializeField]
	protected UILabel uiSoundTitle;

	[SerializeField]
	protected UILabel uiSoundBGMTitle;

	[SerializeField]
	protected UILabel uiSoundEffectTitle;

	[SerializeField]
	protected UILabel uiLanguageVoiceTitle;

	[SerializeField]
	protected UILabel uiShakeTitle;

	[SerializeField]
	protected UILabel uiShakeDungeonTitle;

	[SerializeField]
	protected UILabel uiGraphicsTitle;

	[SerializeField]
	protected UILabel uiGraphicsQaulityTitle;

	[SerializeField]
	protected UILabel uiGraphicsFrameTitle;

	[SerializeField]
	protected UILabel uiDungeonUITitle;

	[SerializeField]
	protected GameObject shakeOptionParent;

	/// <summary>
	/// Read and cleared by UpdateUI; while set, a zero patch size for Chinese_CN makes Chinese_CN
	/// the current voice.
	/// </summary>
	private bool changeVoiceUI;

	public PauseInOption()
	{
	}

	protected override void Awake()
	{
	}

	protected override void OnEnable()
	{
		// Returns the page's scroll view to its start each time the page is shown.
		this.uiTabScrollView.ResetPosition();
		// Runs on every enable, so the skip toggle matches GameConfig even if the value changed
		// while the page was hidden.
		this.ShowToggleAwakenSkip();
	}

	/// <summary>
	/// Shows the skip option and checks the toggle matching isShowAwakeningSkill: false checks
	/// index 0 (skip yes), true checks index 1 (skip no).
	/// </summary>
	protected void ShowToggleAwakenSkip()
	{
		if (this.awakenSkipModeOptionParents != null)
		{
			this.awakenSkipModeOptionParents.SetActive(true);
		}
		if (this.uiToggleAwakenSkipMode != null && this.uiToggleAwakenSkipMode.Length > 0)
		{
			if (!GameConfig.instance.isShowAwakeningSkill)
			{
				if (this.uiToggleAwakenSkipMode[0] != null)
				{
					this.uiToggleAwakenSkipMode[0].value = true;
				}
			}
			else if (this.uiToggleAwakenSkipMode[1] != null)
			{
				this.uiToggleAwakenSkipMode[1].value = true;
			}
		}
	}

	protected override void OnDisable()
	{
	}

	/// <summary>
	/// For each group the order is labels, then handlers, then switching on the toggle at the
	/// stored config index. That index must lie inside its group, 0 or 1 for two-toggle groups and
	/// 0 to 2 for graphics quality and frame, or the array access throws.
	/// </summary>
	protected override void Start()
	{
		this.uiSoundTitle.text = StringTableManager.GetString(UIText.OptionSoundTitle);
		this.uiSoundBGMTitle.text = StringTableManager.GetString(UIText.OptionSoundBGMTitle);
		this.uiSoundEffectTitle.text = StringTableManager.GetString(UIText.OptionSoundEffectTitle);
		this.uiLanguageVoiceTitle.text = StringTableManager.GetString(UIText.HeroVoiceTitle);
		this.uiShakeTitle.text = StringTableManager.GetString(UIText.OptionShakeTitle);
		this.uiShakeDungeonTitle.text = StringTableManager.GetString(UIText.CommonBattle);
		this.uiGraphicsTitle.text = StringTableManager.GetString(UIText.OptionGraphicsTitle);
		this.uiGraphicsQaulityTitle.text = StringTableManager.GetString(UIText.OptionGraphicQuality);
		this.uiGraphicsFrameTitle.text = StringTableManager.GetString(UIText.OptionGraphicFrame);
		this.uiDungeonUITitle.text = StringTableManager.GetString(UIText.OptionDungeonUIModeTitle);
		this.uiToggleSoundBGMText[0].text = StringTableManager.GetString(UIText.OptionToggleNo);
		this.uiToggleSoundBGMText[1].text = StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(this.uiToggleSoundBGM[0].onChange, new EventDelegate.Callback(this.UpdateOptionBGM));
		EventDelegate.Add(this.uiToggleSoundBGM[1].onChange, new EventDelegate.Callback(this.UpdateOptionBGM));
		// For example, optoinSoundBGM 0 checks the No toggle and 1 checks the Ok toggle.
		this.uiToggleSoundBGM[GameConfig.instance.optoinSoundBGM].value = true;
		this.uiToggleSoundEffectText[0].text = StringTableManager.GetString(UIText.OptionToggleNo);
		this.uiToggleSoundEffectText[1].text = StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(this.uiToggleSoundEffect[0].onChange, new EventDelegate.Callback(this.UpdateOptionEffect));
		EventDelegate.Add(this.uiToggleSoundEffect[1].onChange, new EventDelegate.Callback(this.UpdateOptionEffect));
		this.uiToggleSoundEffect[GameConfig.instance.optionSoundEffect].value = true;
		this.uiToggleLanguageVoiceText[0].text = StringTableManager.GetString(UIText.OptionToggleNo);
		this.uiToggleLanguageVoiceText[1].text = StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(this.uiToggleLanguageVoice[0].onChange, new EventDelegate.Callback(this.UpdateLanguageVoice));
		EventDelegate.Add(this.uiToggleLanguageVoice[1].onChange, new EventDelegate.Callback(this.UpdateLanguageVoice));
		this.uiToggleLanguageVoice[GameConfig.instance.optoinSoundSpeak].value = true;
		this.uiToggleShakeText[0].text = StringTableManager.GetString(UIText.OptionToggleNo);
		this.uiToggleShakeText[1].text = StringTableManager.GetString(UIText.OptionToggleOk);
		EventDelegate.Add(this.uiToggleShake[0].onChange, new EventDelegate.Callback(this.UpdateOptionShake));
		EventDelegate.Add(this.uiToggleShake[1].onChange, new EventDelegate.Callback(this.UpdateOptionShake));
		this.uiToggleShake[GameConfig.instance.optionShake].value = true;
		this.uiToggleGraphicsQaultyText[0].text = StringTableManager.GetString(UIText.OptionGraphicsLow);
		this.uiToggleGraphicsQaultyText[1].text = StringTableManager.GetString(UIText.OptionGraphicsMiddle);
		this.uiToggleGraphicsQaultyText[2].text = StringTableManager.GetString(UIText.OptionGraphicsHigh);
		EventDelegate.Add(this.uiToggleGraphicsQauilty[0].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		EventDelegate.Add(this.uiToggleGraphicsQauilty[1].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		EventDelegate.Add(this.uiToggleGraphicsQauilty[2].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		// For example, optionGraphicQuality 2 checks the High toggle.
		this.uiToggleGraphicsQauilty[GameConfig.instance.optionGraphicQuality].value = true;
		this.uiToggleGraphicsFrameText[0].text = StringTableManager.GetString(UIText.OptionGraphicsLow);
		this.uiToggleGraphicsFrameText[1].text = StringTableManager.GetString(UIText.OptionGraphicsMiddle);
		this.uiToggleGraphicsFrameText[2].text = StringTableManager.GetString(UIText.OptionGraphicsHigh);
		EventDelegate.Add(this.uiToggleGraphicsFrame[0].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		EventDelegate.Add(this.uiToggleGraphicsFrame[1].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		EventDelegate.Add(this.uiToggleGraphicsFrame[2].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		this.uiToggleGraphicsFrame[GameConfig.instance.optionGraphicFrame].value = true;
		this.uiDungeonUIModeText[0].text = StringTableManager.GetString(UIText.OptionDungeonUILeft);
		this.uiDungeonUIModeText[1].text = StringTableManager.GetString(UIText.OptionDungeonUIRight);
		EventDelegate.Add(this.uiDungeonUIMode[0].onChange, new EventDelegate.Callback(this.UpdateOptionDungeonUI));
		EventDelegate.Add(this.uiDungeonUIMode[1].onChange, new EventDelegate.Callback(this.UpdateOptionDungeonUI));
		this.uiDungeonUIMode[GameConfig.instance.optionDungeonUI].value = true;
		// The skip group only gets labels and handlers here; its checked state is set by
		// ShowToggleAwakenSkip in OnEnable.
		this.InitToggleAwakenSkip();
		this.shakeOptionParent.SetActive(true);
	}

	/// <summary>
	/// Fills the skip title and labels, toggle 0 as skip yes and toggle 1 as skip no, and attaches
	/// the handler to each non-null toggle; OnDestroyToggleAwakenSkip mirrors these checks when
	/// removing it.
	/// </summary>
	protected void InitToggleAwakenSkip()
	{
		if (this.uiToggleAwakenSkippModeTitle != null)
		{
			this.uiToggleAwakenSkippModeTitle.text = StringTableManager.GetString(UIText.OptionAwakeningSkillSkip);
		}
		if (this.uiToggleAwakenSkipModeText != null && this.uiToggleAwakenSkipModeText.Length > 0)
		{
			if (this.uiToggleAwakenSkipModeText[0] != null)
			{
				this.uiToggleAwakenSkipModeText[0].text = StringTableManager.GetString(UIText.OptionAwakeningSkillSkipYes);
			}
			if (this.uiToggleAwakenSkipModeText[1] != null)
			{
				this.uiToggleAwakenSkipModeText[1].text = StringTableManager.GetString(UIText.OptionAwakeningSkillSkipNo);
			}
		}
		if (this.uiToggleAwakenSkipMode != null && this.uiToggleAwakenSkipMode.Length > 0)
		{
			if (this.uiToggleAwakenSkipMode[0] != null)
			{
				EventDelegate.Add(this.uiToggleAwakenSkipMode[0].onChange, new EventDelegate.Callback(this.UpdateOptionAwakenSkipMode));
			}
			if (this.uiToggleAwakenSkipMode[1] != null)
			{
				EventDelegate.Add(this.uiToggleAwakenSkipMode[1].onChange, new EventDelegate.Callback(this.UpdateOptionAwakenSkipMode));
			}
		}
	}

	/// <summary>
	/// Removes each handler Start attached, skipping toggles that are already null; the voice group
	/// is skipped as a whole when its array is empty.
	/// </summary>
	protected override void OnDestroy()
	{
		if (this.uiToggleSoundBGM[0] != null)
		{
			EventDelegate.Remove(this.uiToggleSoundBGM[0].onChange, new EventDelegate.Callback(this.UpdateOptionBGM));
		}
		if (this.uiToggleSoundBGM[1] != null)
		{
			EventDelegate.Remove(this.uiToggleSoundBGM[1].onChange, new EventDelegate.Callback(this.UpdateOptionBGM));
		}
		if (this.uiToggleSoundEffect[0] != null)
		{
			EventDelegate.Remove(this.uiToggleSoundEffect[0].onChange, new EventDelegate.Callback(this.UpdateOptionEffect));
		}
		if (this.uiToggleSoundEffect[1] != null)
		{
			EventDelegate.Remove(this.uiToggleSoundEffect[1].onChange, new EventDelegate.Callback(this.UpdateOptionEffect));
		}
		if (this.uiToggleLanguageVoice.Length > 0)
		{
			if (this.uiToggleLanguageVoice[0] != null)
			{
				EventDelegate.Remove(this.uiToggleLanguageVoice[0].onChange, new EventDelegate.Callback(this.UpdateLanguageVoice));
			}
			if (this.uiToggleLanguageVoice[1] != null)
			{
				EventDelegate.Remove(this.uiToggleLanguageVoice[1].onChange, new EventDelegate.Callback(this.UpdateLanguageVoice));
			}
		}
		if (this.uiToggleShake[0] != null)
		{
			EventDelegate.Remove(this.uiToggleShake[0].onChange, new EventDelegate.Callback(this.UpdateOptionShake));
		}
		if (this.uiToggleShake[1] != null)
		{
			EventDelegate.Remove(this.uiToggleShake[1].onChange, new EventDelegate.Callback(this.UpdateOptionShake));
		}
		if (this.uiToggleGraphicsQauilty[0] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsQauilty[0].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		}
		if (this.uiToggleGraphicsQauilty[1] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsQauilty[1].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		}
		if (this.uiToggleGraphicsQauilty[2] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsQauilty[2].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisQuality));
		}
		if (this.uiToggleGraphicsFrame[0] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsFrame[0].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		}
		if (this.uiToggleGraphicsFrame[1] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsFrame[1].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		}
		if (this.uiToggleGraphicsFrame[2] != null)
		{
			EventDelegate.Remove(this.uiToggleGraphicsFrame[2].onChange, new EventDelegate.Callback(this.UpdateOptionGraphcisFrame));
		}
		if (this.uiDungeonUIMode[0] != null)
		{
			EventDelegate.Remove(this.uiDungeonUIMode[0].onChange, new EventDelegate.Callback(this.UpdateOptionDungeonUI));
		}
		if (this.uiDungeonUIMode[1] != null)
		{
			EventDelegate.Remove(this.uiDungeonUIMode[1].onChange, new EventDelegate.Callback(this.UpdateOptionDungeonUI));
		}
		// The awakening-skip handlers are removed last, under the same null and length checks used
		// when they were added.
		this.OnDestroyToggleAwakenSkip();
	}

	protected void OnDestroyToggleAwakenSkip()
	{
		if (this.uiToggleAwakenSkipMode != null && this.uiToggleAwakenSkipMode.Length > 0)
		{
			if (this.uiToggleAwakenSkipMode[0] != null)
			{
				EventDelegate.Remove(this.uiToggleAwakenSkipMode[0].onChange, new EventDelegate.Callback(this.UpdateOptionAwakenSkipMode));
			}
			if (this.uiToggleAwakenSkipMode[1] != null)
			{
				EventDelegate.Remove(this.uiToggleAwakenSkipMode[1].onChange, new EventDelegate.Callback(this.UpdateOptionAwakenSkipMode));
			}
		}
	}

	/// <summary>
	/// onChange fires on every toggle in the group, including the one being switched off. The scan
	/// takes the first checked toggle; if none is checked, checkedIndex stays -1, the sentinel the following
	/// check screens out, so the config is not overwritten.
	/// </summary>
	protected void UpdateOptionBGM()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleSoundBGM.Length; i++)
		{
			if (this.uiToggleSoundBGM[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optoinSoundBGM = checkedIndex;
		// Index 0 is the No toggle, so BGM stops; any other index replays the current scene's BGM
		// at once.
		if (GameConfig.instance.optoinSoundBGM != 0)
		{
			SoundManager.PlayBGM(SoundManager.currentScene, null);
		}
		else
		{
			SoundManager.StopBGM();
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Same first-checked scan as UpdateOptionBGM; only the index is stored and the touch sound
	/// played, with no sound started or stopped here.
	/// </summary>
	protected void UpdateOptionEffect()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleSoundEffect.Length; i++)
		{
			if (this.uiToggleSoundEffect[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optionSoundEffect = checkedIndex;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Stores the voice index only; no language switch or voice patch download is started from this
	/// handler.
	/// </summary>
	protected void UpdateLanguageVoice()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleLanguageVoice.Length; i++)
		{
			if (this.uiToggleLanguageVoice[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optoinSoundSpeak = checkedIndex;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Same scan; the index is only stored in optionShake.
	/// </summary>
	protected void UpdateOptionShake()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleShake.Length; i++)
		{
			if (this.uiToggleShake[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optionShake = checkedIndex;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Same scan over the three quality toggles, followed by the blur-plane check below.
	/// </summary>
	protected void UpdateOptionGraphcisQuality()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleGraphicsQauilty.Length; i++)
		{
			if (this.uiToggleGraphicsQauilty[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optionGraphicQuality = checkedIndex;
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		// Any choice other than index 2 (High) turns the blur plane off; for example choosing
		// Middle (1) disables it, while choosing High leaves it as it was.
		if (checkedIndex != 2)
		{
			UtilFunc.SetBlurPlane(false);
		}
	}

	protected void UpdateOptionGraphcisFrame()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleGraphicsFrame.Length; i++)
		{
			if (this.uiToggleGraphicsFrame[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optionGraphicFrame = checkedIndex;
		// The index 0 to 2 itself, not a frame count, is what ChangeMaxFrameRate receives.
		GameRule.ChangeMaxFrameRate(GameConfig.instance.optionGraphicFrame);
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	protected void UpdateOptionDungeonUI()
	{
		int checkedIndex = -1;
		for (int i = 0; i < this.uiDungeonUIMode.Length; i++)
		{
			if (this.uiDungeonUIMode[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.optionDungeonUI = checkedIndex;
		// The in-game GUI switches sides right away only when it exists; otherwise only the config
		// value changes.
		if (GUIManager.instance.uiGameGUI != null)
		{
			GUIManager.instance.uiGameGUI.ChangeUIMode();
		}
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Null entries are skipped during the scan. Checking index 0 stores isShowAwakeningSkill false
	/// and index 1 stores true, the reverse mapping of ShowToggleAwakenSkip.
	/// </summary>
	protected void UpdateOptionAwakenSkipMode()
	{
		if (this.uiToggleAwakenSkipMode == null)
		{
			return;
		}
		int checkedIndex = -1;
		for (int i = 0; i < this.uiToggleAwakenSkipMode.Length; i++)
		{
			if (this.uiToggleAwakenSkipMode[i] != null && this.uiToggleAwakenSkipMode[i].value)
			{
				checkedIndex = i;
				break;
			}
		}
		if (Global.IsInvalidValue(checkedIndex))
		{
			return;
		}
		GameConfig.instance.isShowAwakeningSkill = (checkedIndex == 0 ? false : true);
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
	}

	/// <summary>
	/// Opens the voice patch window for the given language. The completion handler is attached
	/// before OpenWindow so the finish event is not missed. If the language maps to
	/// VALRITOLanguage.None, nothing is opened or subscribed.
	/// </summary>
	private void DownloadVoiceLanguage(VoiceLanguageType languageType)
	{
		// The window is created through the event first and then fetched; if no VoicePatchGUI
		// comes back, nothing else happens.
		EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.VoicePatchGUI);
		VoicePatchGUI window = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (window != null)
		{
			VALRITOLanguage valriToLanguageFromVoiceLanguageType = VoiceLanguageManager.GetVALRITOLanguageFromVoiceLanguageType(languageType);
			if (valriToLanguageFromVoiceLanguageType != VALRITOLanguage.None)
			{
				window.voicePatchLanguage = valriToLanguageFromVoiceLanguageType;
				window.OnCompletePatchEvent += new VoicePatchGUI.OnCompletePatchHandler(this.OnCompleteVoicePatch);
				window.OpenWindow();
			}
		}
	}

	/// <summary>
	/// Unsubscribes itself so each subscription made by DownloadVoiceLanguage fires only once; the
	/// window is fetched again because no reference to it was kept.
	/// </summary>
	private void OnCompleteVoicePatch()
	{
		VoicePatchGUI window = GUIManager.instance.GetWindow(WindowType.VoicePatchGUI) as VoicePatchGUI;
		if (window != null)
		{
			window.OnCompletePatchEvent -= new VoicePatchGUI.OnCompletePatchHandler(this.OnCompleteVoicePatch);
		}
		this.UpdateUI();
	}

	/// <summary>
	/// Re-syncs the voice toggle with VoiceLanguageManager after its data is refreshed.
	/// </summary>
	private void UpdateUI()
	{
		VoiceLanguageType chineseCN = VoiceLanguageType.Chinese_CN;
		VoiceLanguageManager.instance.RefreshData();
		if (this.uiToggleLanguageVoice.Length > 0)
		{
			int patchSize = VoiceLanguageManager.instance.GetPatchSize(chineseCN);
			// Only when changeVoiceUI is set does a zero patch size for Chinese_CN switch the
			// current voice to Chinese_CN.
			if (patchSize == 0 && this.changeVoiceUI)
			{
				VoiceLanguageManager.currentVoiceLanguageType = chineseCN;
			}
		}
		// The Ok toggle (index 1) stands for Chinese_CN; any other current voice checks the No
		// toggle (index 0).
		if (VoiceLanguageManager.currentVoiceLanguageType == chineseCN)
		{
			this.uiToggleLanguageVoice[1].value = true;
		}
		else
		{
			this.uiToggleLanguageVoice[0].value = true;
		}
		// Cleared on every call, so the switch to Chinese_CN above can happen at most once per
		// setting of the flag.
		this.changeVoiceUI = false;
	}
}
