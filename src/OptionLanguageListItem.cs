/*
 * Represents one row of a language list: Awake subscribes the row's button click, and each click
 * plays the OK touch sound and raises OnSelectLanguage with the language the owner stored on the
 * row.
 */
using UnityEngine;

public class OptionLanguageListItem : MonoBehaviour
{
	public delegate void SelectLanguageDelegate(VALRITOLanguage language);
	public event SelectLanguageDelegate OnSelectLanguage;

	[SerializeField]
	private SpriteOnOff _languageButton;
	public SpriteOnOff languageButton { get{ return _languageButton; } set{ _languageButton = value; } }

	private VALRITOLanguage _language;
	public VALRITOLanguage language { get{ return _language; } set{ _language = value; } }

	protected	void	Awake()	
	{
		UIEventListener.Get (languageButton.gameObject).onClick += OnClickSelectItem;
	}

	protected	void	OnDestroy()	
	{
		// The serialized button may already be destroyed during teardown, so the unsubscribe is
		// guarded.
		if (languageButton != null)
			UIEventListener.Get (languageButton.gameObject).onClick -= OnClickSelectItem;
	}

	void OnClickSelectItem(GameObject go)
	{
		SoundManager.PlayTouchSound (UITouchSoundType.ButtonOK);

		// target list item button => find language for delegate
		if(OnSelectLanguage != null)
			OnSelectLanguage(_language);

	}
}
