/*
 * Drives a dialogue sequence. OpenDialogueWindow picks one panel from uiDialogues by layout type
 * and stores the entries, and OnActionAutoReadText starts a coroutine that shows them one at a
 * time. progressNextText loads the current entry: it wraps the text per language, plays its voice
 * or a fallback sound, moves the camera to the speaker and advances curIndex. Invisible and Shout
 * layouts show each whole line and then hold for one second, while Talk and Mini reveal it
 * character by character. Input first completes a partly shown line, then advances, and closes
 * with a tween after the last entry.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;

public class DialogGUI : WindowGUI
{	
	#region Delegate & Event

	public delegate void OnEndDialogHandler();
	public event OnEndDialogHandler OnEndDialogEvent;
	
	#endregion
	#region Enumeration

	#endregion

	#region Field & Property

	#endregion

	[SerializeField]
	private DialogBaseGUI[] uiDialogues;

	private DialogBaseGUI curdialogueGUI;
	private DialogContentData[] dialogContents;
	/// <summary>
	/// Maps creature ids to scene transforms; CameraMove searches it for the speaker.
	/// </summary>
	private Dictionary<int, Transform> dicRegCreature;
	/// <summary>
	/// Index of the next entry to load; progressNextText increments it after showing an entry.
	/// </summary>
	private int	curIndex = 0;

	/// <summary>
	/// Current entry's text after wrapping; the typing effect reveals it up to readIndex.
	/// </summary>
	private string originalText = string.Empty;

	private int readIndex = 0;
	/// <summary>
	/// True once the whole line is shown; the next input then advances instead of completing the
	/// line.
	/// </summary>
	private bool IsAtOnceRead = false;

	private bool isAnimationComplete = true;
	private bool IsEndLine = false;

	private TextFlowController textflowController = null;
	private VALRITOLanguage languagetype = VALRITOLanguage.None;
	private bool isVoiceOutput = false;

	/// <summary>
	/// Set during the one-second hold for Invisible and Shout; input is ignored while it is set.
	/// </summary>
	private bool IsDelayNextStep = false;

	#region System

	protected override void Awake()
	{
	}

	protected override void Start()
	{
	}

	protected override void OnEnable()
	{

	}

	protected override void OnDisable()
	{

	}

	protected override void OnDestroy()
	{

	}
	#endregion System

	#region Public Functions 
	
	/// <summary>
	/// Clears the text of the panel chosen by OpenDialogueWindow, which must run first, and plays
	/// tween 1 (CloseWindowWithTween plays tween 2).
	/// </summary>
	public override bool OpenWindow ()
	{
		bool ret = base.OpenWindow();
		curdialogueGUI.ShowText(string.Empty);
		
		AnimationUtil.PlayTween(gameObject, true, 1);

		return ret;
	}
	
	public override bool CloseWindow ()
	{
		SoundManager.instance.MutePlayVoice();

		return base.CloseWindow();
	}
	#endregion 
	
	/// <summary>
	/// Hides every panel and returns the one at the index equal to the layout's numeric value, so
	/// uiDialogues must be ordered to match DialogueGUI. Layouts other than Mini, Invisible and
	/// Shout also set a scene panel's background visibility and hide its illustrations.
	/// </summary>
	DialogBaseGUI GetDialogueGUI(DialogueGUI dialogueType, bool IsSubScene)
	{
		if (uiDialogues == null)
			return null;

		for (int i = 0; i < uiDialogues.Length; i++)
		{
			if (uiDialogues[i] == null)
				continue;

			uiDialogues[i].gameObject.SetActive(false);
		}

		int dialogueInt = (byte)dialogueType;
		switch (dialogueType)
		{
			case DialogueGUI.Mini:
				return uiDialogues[dialogueInt];
			case DialogueGUI.Invisible:
				return uiDialogues[dialogueInt];
			case DialogueGUI.Shout:
				return uiDialogues[dialogueInt];
			default:
				DialogSceneGUI subSubScenario = uiDialogues[dialogueInt] as DialogSceneGUI;
				if (subSubScenario != null)
				{
					subSubScenario.ShowBackground(IsSubScene);

					for (int i = 0; i < subSubScenario.uiIllsutItems.Length; i++)
					{
						subSubScenario.uiIllsutItems[i].gameObject.SetActive(false);
					}
				}

				return uiDialogues[dialogueInt];
		}
	}

	public void OpenDialogueWindow(ref DialogContentData[] dialogdata, ref Dictionary<int, Transform> dic, DialogueGUI dialogGUI, bool isSubScene = false)
	{
		curdialogueGUI = GetDialogueGUI(dialogGUI, isSubScene);
		curdialogueGUI.daialogGUIType = dialogGUI;

		// 중복 체크
		curdialogueGUI.OnNextDialogEvent -= OnNextDialog;
		curdialogueGUI.OnNextDialogEvent += OnNextDialog;

		curdialogueGUI.gameObject.SetActive(true);

		curIndex = 0;

		dialogContents = dialogdata;
		dicRegCreature = dic;
		// The language is read once here; it fixes the wrap width for every entry in this
		// sequence.
		this.languagetype = GameConfig.instance.language;

		OpenWindow();
	}

	public void SetBackground(string spriteName)
	{
		// Only the Talk layout has a background, and it is taken from the first panel.
		if (curdialogueGUI.daialogGUIType == DialogueGUI.Talk)
		{
			DialogSceneGUI subSubScenario = uiDialogues[0] as DialogSceneGUI;

			if (subSubScenario != null)
				subSubScenario.SetBackground(spriteName);
		}
	}

	public void OnActionAutoReadText()
	{

		StartCoroutine("IEAutoReadLineText");
	}

	IEnumerator IEAutoReadLineText()
	{
		// Restarts from the first entry and loads it before either loop runs.
		curIndex = 0;
		IsEndLine = false;

		IsDelayNextStep = false;
		progressNextText();

		DialogueGUI dialType = curdialogueGUI.daialogGUIType;
		if (dialType == DialogueGUI.Invisible || dialType == DialogueGUI.Shout)
		{
			int beIndex = -1;

			while (true)
			{
				// beIndex remembers the last entry shown, so each entry is displayed in full once
				// and then held for one second; the loop ends when curIndex reaches the number of
				// entries.
				if (IsDelayNextStep == false && beIndex != curIndex)
				{
					beIndex = curIndex;
					IsDelayNextStep = true;

					ReadOnceWord(IsAtOnceRead);
					yield return new WaitForSeconds(1.0f);

					IsDelayNextStep = false;
				}

				if (curIndex >= dialogContents.Length)
					break;

				yield return null;
			}


		}
		else
		{
			while (true)
			{
				// Talk and Mini reveal one character per pass, with 0.02 seconds between passes,
				// plus 0.05 seconds once the whole line is shown.
				if (isAnimationComplete == true)
				{
					switch (curdialogueGUI.daialogGUIType)
					{
						case DialogueGUI.Talk:
						case DialogueGUI.Mini:
							ReadAWord(IsAtOnceRead);
							break;
					}
				}

				if (IsAtOnceRead)
					yield return new WaitForSeconds(0.05f);

				if (IsEndLine == false)
					yield return new WaitForSeconds(0.02f);
				else
					break;
			}
		}
	}

	/// <summary>
	/// Shows the whole line at once and marks it complete; returns at once if the line is already
	/// complete.
	/// </summary>
	bool ReadOnceWord(bool isReadOnce)
	{
		if (isReadOnce == true)
			return true;

		curdialogueGUI.ShowText(originalText);

		readIndex = originalText.Length;
		IsAtOnceRead = true;

		return true;
	}

	/// <summary>
	/// Appends the next character, or a whole colour-tagged run at once. Returns false while
	/// typing, and marks the line complete when readIndex reaches the end.
	/// </summary>
	bool ReadAWord(bool isReadOnce)
	{
		if (isReadOnce == true)
			return true;

		if (originalText.Length <= readIndex)
		{
			IsAtOnceRead = true;
			return false;
		}


		char aWord = originalText[readIndex];

		if (textflowController.HasColorText(aWord, originalText, readIndex))
		{
			string colorText = textflowController.GetCopyColorText(originalText, readIndex);
			// This advance plus the readIndex++ below moves past the whole run in the source text.
			readIndex += textflowController.gapColorFlowTextLength;

			for (int i = 0; i < colorText.Length; i++)
			{
				aWord = colorText[i];
				this.curdialogueGUI.ShowAddText(aWord);
			}
		}
		else
		{
			curdialogueGUI.ShowAddText(aWord);
		}

		readIndex++;

		return false;
	}

	/// <summary>
	/// Returns false once every entry has been shown, resetting curIndex to 0 and stopping the
	/// voice. Otherwise it loads entry curIndex and moves curIndex on by one.
	/// </summary>
	bool progressNextText()
	{		
		readIndex = 0;
		curdialogueGUI.ShowText(string.Empty);
		
		IsAtOnceRead = false;

		if (curIndex >= dialogContents.Length)
		{
			curIndex = 0;
			originalText = string.Empty;
			IsAtOnceRead = true;
			SoundManager.instance.MutePlayVoice();
			return false;
		}

		if (textflowController == null)
			textflowController = new TextFlowController();

		// Wraps with width 32 for Korean and unlisted languages, 47 for English, and 29 for both
		// Chinese variants with the last flag set. Japanese and Thai text is used unwrapped.
		switch(this.languagetype)
		{
			case VALRITOLanguage.Korean:
				originalText = textflowController.ChangeTextWithLine(dialogContents[curIndex].strText, 32, false);
				break;
			case VALRITOLanguage.English:
				originalText = textflowController.ChangeTextWithLine(dialogContents[curIndex].strText, 47, false);
				break;
			case VALRITOLanguage.Chinese:
			case VALRITOLanguage.Chinese_CN:
				originalText = textflowController.ChangeTextWithLine(dialogContents[curIndex].strText, 29, true);
				break;
			case VALRITOLanguage.Japanese:
			case VALRITOLanguage.Thai:
				originalText = dialogContents[curIndex].strText;
				break;
			default:
				originalText = textflowController.ChangeTextWithLine(dialogContents[curIndex].strText, 32, false);
				break;
		}

		int CreatureIndex = dialogContents[curIndex].CreatureID;
		int position = dialogContents[curIndex].position; 
		
		// Registers the back button handler for this entry, so back acts like the next button.
		InputController.instance.isDialogIngInBackButton = true;
		InputController.instance.PushPopup(OnBackButtonPressed, true);
			
		curdialogueGUI.ShowTextAsContentData(dialogContents[curIndex]);

		isAnimationComplete = true;

		// When no voice plays, the dialogue sound effect is played instead.
		bool isPlay = SoundManager.instance.PlayVoice(dialogContents[curIndex].strVoicePath);
		if(isPlay == false)
		{
			SoundManager.PlaySFX(UISoundType.Dialogue, this.gameObject);
		}

		CameraMove(CreatureIndex, position);

		curIndex++;
		return true;
	}

	/// <summary>
	/// Ignores invalid, zero and Infinite ids. Otherwise it moves the camera over 0.1 seconds to
	/// the first registered creature that GameRule treats as the same creature.
	/// </summary>
	void CameraMove(int creatureID, int illustPosition)
	{
		if (dicRegCreature == null)
			return;

		if (Global.IsInvalidValue(creatureID) || creatureID == 0 || creatureID == Global.Infinite)
			return;

		Transform dialogCharacter = null;
		foreach (KeyValuePair<int, Transform> temp in dicRegCreature)
		{
			if (GameRule.IsSameCreature(temp.Key, creatureID) == true)
			{
				dialogCharacter = temp.Value;
				break;
			}
		}

		if (dialogCharacter == null)
			return;

		Character character = dialogCharacter.gameObject.GetComponent<Character>();
		if (character.assets != null)
			GameCamera.MoveTo(character.assets.tile, 0.1f, 0, false);
	}

	void OnBackButtonPressed(GameObject go)
	{
		OnNextDialog();
	}

	private bool IsStopNextStep()
	{
		if (this.IsDelayNextStep == true)
			return true;

		return false;
	}
	/// <summary>
	/// A press on a partly typed line completes it and re-registers the back handler. A press on a
	/// complete line loads the next entry, or closes the window when none remain.
	/// </summary>
	void OnNextDialog()
	{
		if (IsStopNextStep() == true)
			return;

		if (IsAtOnceRead == true)
		{
			bool isProgress = progressNextText();
			if (isProgress == false)
			{
				CloseWindowWithTween();
			}
		}
		else
		{
			InputController.instance.RemoveAtPopupAction(OnBackButtonPressed);
			InputController.instance.isDialogIngInBackButton = true;
			InputController.instance.PushPopup(OnBackButtonPressed, true);
			curdialogueGUI.ShowText(originalText);
			IsAtOnceRead = true;
		}
	}

	/// <summary>
	/// Unregisters the back handler and plays tween 2; CloseWindow is not called here.
	/// </summary>
	public void CloseWindowWithTween()
	{
		InputController.instance.RemoveAtPopupAction(OnBackButtonPressed);
		InputController.instance.isDialogIngInBackButton = false;

		curdialogueGUI.ShowText(string.Empty);

		AnimationUtil.PlayTween(gameObject, true, 2);
	}

	void OnSkipDialog()
	{
		CloseWindow();
	}

	/// <summary>
	/// Raises the end event before returning the camera to the current camp member's tile;
	/// CloseDialog then clears every end subscriber.
	/// </summary>
	public void OnEndDialog()
	{
		if (OnEndDialogEvent != null)
			OnEndDialogEvent();

		if (GameStage.instance != null && GameStage.instance.currentCamp.currentMember != null
			&& GameStage.instance.currentCamp.currentMember.assets.tile != null)
		{
			GameCamera.MoveTo(GameStage.instance.currentCamp.currentMember.assets.tile, 0.5f, 0, false);
		}

		CloseDialog();
	}

	public void CloseDialog()
	{
		// Subscribers are dropped so the next sequence starts with none.
		OnEndDialogEvent = null;

		InputController.instance.RemoveAtPopupAction(OnBackButtonPressed);
		InputController.instance.isDialogIngInBackButton = false;

		CloseWindow();

		if (curdialogueGUI != null)
		{
			curdialogueGUI.OnNextDialogEvent -= OnNextDialog;
		}
	}
}
