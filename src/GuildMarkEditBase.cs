using UnityEngine;

/// <summary>
/// A tab of the guild mark editor: a grid of choices for one part of the flag (EditGuildMarkType).
/// The choice matching the flag is lit; picking another sends it to the editor as a mark change.
/// </summary>
public abstract class GuildMarkEditBase : MonoBehaviour
{
	[SerializeField]
	private SpriteOnOff[] uiItems;

	private bool isBound;

	protected abstract EditGuildMarkType markType { get; }

	/// <summary>
	/// The flag value of the choice at the index.
	/// </summary>
	protected abstract string ItemValue(int index);

	public void OpenWindow()
	{
		if (!isBound)
		{
			for (int i = 0; i < uiItems.Length; ++i)
				UIEventListener.Get(uiItems[i].gameObject).onClick += OnItem;
			isBound = true;
		}
		gameObject.SetActive(true);
	}

	public void CloseWindow()
	{
		gameObject.SetActive(false);
	}

	protected void Select(string value)
	{
		for (int i = 0; i < uiItems.Length; ++i)
			uiItems[i].state = ItemValue(i) == value ? ButtonState.On : ButtonState.Off;
	}

	private void OnItem(GameObject go)
	{
		for (int i = 0; i < uiItems.Length; ++i)
		{
			if (uiItems[i].gameObject != go)
				continue;

			SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
			Select(ItemValue(i));
			EventGenerator.instance.UpdateSelectGuildMark(uiItems[i]);
			EventGenerator.instance.UpdateGuildMark(markType, ItemValue(i));
			return;
		}
	}
}
