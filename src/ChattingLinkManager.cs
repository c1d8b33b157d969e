/*
 * Turns clicks on links in a chat text list into popups. OnClick finds the link under UICamera's
 * last hit. ProcessLink splits it at commas into a chat type, an id and an optional name, then
 * passes them with this component's tab to ChattingManager.
 */
using UnityEngine;
using System;

public class ChattingLinkManager : MonoBehaviour
{
	#region Constant Variables
	#endregion
	
	#region Public Variables
	#endregion
	
	#region Protected & Private Variables
    UITextList uiTextList;
    public ChatTabType chatTabType;
	#endregion
	
	#region Unity Default Functions
	/// <summary>
	/// Falls back to the UITextList on the same object when none was set.
	/// </summary>
	void Awake()
    {
        if (uiTextList == null)
            uiTextList = GetComponent<UITextList>();
	}
	#endregion
	
	
	#region Protected & Public Functions
    void ProcessLink(string link)
    {
        string[] results = link.Split(',');
        // Needs at least a type and an id; a link with one field is ignored.
        if (results.Length < 2) return;

        ChatType type = EnumFunctions.instance.GetChatType(results[0]);
        long id = -1;
        if (results.Length >= 2)
        {
            id = DataFunc.ConvertHexU32(results[1]);
        }
        // Stays empty for two-field links; fields after the third are ignored.
        string name = string.Empty;
        if (results.Length >= 3)
        {
            name = results[2];
        }        
        ChattingManager.instance.OpenPopupAsLink(type, id, name, chatTabType);
    }
	#endregion
	
	#region Private Functions
    /// <summary>
    /// Reached through NGUI's OnClick message; empty or invalid links are dropped.
    /// </summary>
    private void OnClick()
    {
        if (uiTextList == null || uiTextList.textLabel == null)
            return;
        string link = uiTextList.textLabel.GetUrlAtPosition(UICamera.lastHit.point);
        if (Global.IsInvalidValue(link))
            return;

        ProcessLink(link);
    }
	#endregion
	
	#region UI Event Functions
	#endregion
}
