using UnityEngine;

/// <summary>
/// Renames a team preset: the typed name is sent to the server for the preset of the index, of the
/// world boss presets or the normal ones; the preset list takes the new name from the answer.
/// </summary>
public class PresetNamePopup : WindowGUI
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UILabel uiDescLabel;
	[SerializeField]
	private UILabel uiNameTitleLabel;
	[SerializeField]
	private UIInput uiNameInput;
	[SerializeField]
	private GameObject uiOkButton;
	[SerializeField]
	private GameObject uiCancelButton;

	private int presetIndex = -1;
	private bool isWorldBoss;

	protected override void Awake()
	{
		uiTitleLabel.text = StringTableManager.GetString(UIText.PresetNamePopupTitle);
		uiDescLabel.text = StringTableManager.GetString(UIText.PresetNamePopupDesc);
		uiNameTitleLabel.text = StringTableManager.GetString(UIText.PresetNamePopupName);
		UIEventListener.Get(uiOkButton).onClick += OnOkButton;
		UIEventListener.Get(uiCancelButton).onClick += OnCancelButton;
	}

	public void SetData(int index, bool isWorldBossPreset)
	{
		presetIndex = index;
		isWorldBoss = isWorldBossPreset;
		string name = isWorldBoss ? WorldBossPresetTeamManager.instance.GetTeamName(index) : PresetTeamManager.instance.GetTeamName(index);
		// "-1" stands for a preset never named.
		uiNameInput.value = name == "-1" ? string.Empty : name;
	}

	private void OnOkButton(GameObject go)
	{
		string name = uiNameInput.value.Trim();
		if (string.IsNullOrEmpty(name))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		if (isWorldBoss)
			NetworkManager.instance.SendSetWorldBossPresetName(presetIndex, name);
		else
			NetworkManager.instance.SendSetPresetName(presetIndex, name);
		CloseWindow();
	}

	private void OnCancelButton(GameObject go)
	{
		SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
		CloseWindow();
	}
}
