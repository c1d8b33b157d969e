using UnityEngine;

/// <summary>
/// Script used on the "Language" drop-down list.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	private VALRITOLanguage selectedLanguage;
	private UIPopupList mList;
	
	void Start ()
	{
		mList = GetComponent<UIPopupList>();
		
		// Clear previously added items
		mList.items.Clear();	
		
		// Exactly eight entries, indices 0 to 7.
		for(int idx = 0; idx < 8; ++idx)
			mList.items.Add(EnumFunctions.instance.GetLanguage(idx));
		
		// Set the popup value to be the current language
		mList.value = GameConfig.instance.language.ToString();
		
		// Set the callback for the popup list
		EventDelegate.Add(mList.onChange, OnChange);
	}
	
	void OnChange ()
	{
		// The choice is only stored here. The language changes only after the restart notice is
		// confirmed with OK, and Cancel leaves it unchanged.
		selectedLanguage = EnumFunctions.instance.GetLanguage(UIPopupList.current.value);
		
		MessageBoxData messageBoxData = new MessageBoxData();
		
		messageBoxData.SetMessageBoxData(	
			StringTableManager.GetString(UIText.NeedReStartBecauseNewLanguage), 
			OnConfirmChangeLanguage,
			MessageBoxShowType.OK_CANCEL,
			null,
			null);
		
		MessageBoxManager.instance.RequestOpen(ref messageBoxData);
	}
	
	void OnConfirmChangeLanguage(MessageBoxResult type)
	{
		if (type.resultType == MessageBoxResultType.OK)
		{
			GameConfig.instance.language = selectedLanguage;
		}
	}	
}
