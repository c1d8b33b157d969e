/*
 * Base for dialogue panels that hold one text label. Subclasses decide how a content entry is
 * shown, while the shared methods set, append to or edit the label text that the dialogue
 * controller reveals piece by piece. The next button raises OnNextDialogEvent for the current
 * subscriber.
 */
using System;
using UnityEngine;

public abstract class DialogBaseGUI : MonoBehaviour
{	
	#region Delegate & Event

	public delegate void OnNextDialogHandler();
	public event OnNextDialogHandler OnNextDialogEvent;

	#endregion

	[SerializeField]
	private UILabel					    _uiTextLabel;	
	/// <summary>
	/// Layout this panel was opened as; DialogGUI sets it when the panel is opened.
	/// </summary>
	private DialogueGUI 				_daialogGUIType;

	#region Field & Property
	protected UILabel uiTextLabel
	{
		get { return _uiTextLabel; }
	}
	
	public DialogueGUI daialogGUIType
	{
		get { return _daialogGUIType; }
		set { _daialogGUIType = value; }
	}
	#endregion
	
	#region System

	private void Awake ()
	{
		
	}
     
	private void OnEnable ()
	{
		
	}
			
	private void OnDisable ()
	{
		
	}
	
    private void Start()
    {
	}
		
	private void OnDestroy ()
	{

	}
	#endregion System

	public abstract void ShowTextAsContentData(DialogContentData data);
	
	public void ShowText(string text)
	{
		uiTextLabel.text = text;
	}

	public void ShowAddText(string text)
	{
		string oriText = this.uiTextLabel.text;
		uiTextLabel.text = oriText + text;
	}

	public void ShowAddText(char aWord)
	{
		string oriText = this.uiTextLabel.text;
		uiTextLabel.text = oriText + aWord;
	}
	
	/// <summary>
	/// Replaces the final character with str, so the label must hold at least one character.
	/// Example: "Hello" with "!" becomes "Hell!".
	/// </summary>
	public void ChangeLastWord(string str)
	{
		string oriText = this.uiTextLabel.text;
		string changeText = oriText.Substring(0, oriText.Length-1) + str;

		uiTextLabel.text = changeText;
	}
	
	public string GetText()
	{
		return uiTextLabel.text;
	}
		
	public float TextWidth()
	{
		return uiTextLabel.printedSize.x;
	}
	/// <summary>
	/// Inserts a line feed before the last insertText.Length + 1 characters. Example: "abcdef" with
	/// insertText "de" inserts at index 6 - 1 - 2 = 3, giving "abc\ndef".
	/// </summary>
	public void InsertLineFeed(string insertText)
	{
		uiTextLabel.text = uiTextLabel.text.Insert(uiTextLabel.text.Length - 1 - insertText.Length, "\n");
	}

	public void OnNextDialogButtonPressed()
	{
		if (OnNextDialogEvent != null)
			OnNextDialogEvent();
	}
}
