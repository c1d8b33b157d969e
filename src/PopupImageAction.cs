/*
 * Shows a popup image prefab with table text after the delay, hides the game GUI and waits for the
 * player to close the popup. The first IsCompletable call after the delay builds the popup and
 * registers a back-button handler. Closing by back button or by the popup's close event shrinks
 * the popup to zero scale, and UpdateAction destroys it 0.3 s later, which sets IsComplete. The
 * next IsCompletable then reopens the game GUI and returns true. A tutorial push-button lock is
 * lifted while the popup is shown and put back in DoComplete.
 */
using System;
using UnityEngine;

public class PopupImageAction : EventAction
{
	[SerializeField]
	private string popUpPrefabName;

	/// <summary>
	/// Text table id; SetShowText first tries it converted from hex, then tries it as it is.
	/// </summary>
	[SerializeField]
	private int labeTextIndex;

	/// <summary>
	/// Slash-separated lines of text; line i goes to label i of the popup.
	/// </summary>
	private string textContent;

	private bool IsShowPopup;

	private bool IsComplete;

	private GameObject PopUpObject;

	private float destoryTime;

	private bool IsDestoryObj;

	private bool IsStopButton;

	private bool IsCallDestroyFunc;

	public PopupImageAction()
	{
	}

	public override void Setup()
	{
		base.Setup();
		this.currentAccumTime = 0f;
		this.IsStopButton = false;
	}

	protected override void UpdateAction()
	{
		this.currentAccumTime += Time.deltaTime;
		if (this.currentAccumTime > this.delay)
		{
			// Clamps the timer just above delay so it stops growing once the delay has passed.
			this.currentAccumTime = this.delay + 1f;
		}
		if (!this.IsDestoryObj)
		{
			return;
		}
		this.destoryTime += Time.deltaTime;
		// Gives the 0.2 s shrink tween time to finish before the object is destroyed.
		if (this.destoryTime >= 0.3f)
		{
			this.destoryTime = 0f;
			this.DestoryObject();
		}
	}

	protected override bool IsCompletable()
	{
		if (this.IsComplete)
		{
			this.IsComplete = false;
			GUIManager.instance.OpenWindow(WindowType.GameGUI);
			return true;
		}
		// Before the delay has passed, and after the popup is shown, this returns false;
		// completion comes only through IsComplete.
		if (this.currentAccumTime < this.delay || this.IsShowPopup)
		{
			return false;
		}
		if (!this.IsShowPopup)
		{
			// Registers OnBackButton so that the back key closes this popup.
			InputController.instance.isDialogIngInBackButton = true;
			InputController.instance.PushPopup(new UIEventListener.VoidDelegate(this.OnBackButton), true);
			this.IsShowPopup = true;
			if (TutorialManager.instance.IsLockPushButton)
			{
				this.IsStopButton = true;
				TutorialManager.instance.SetStopPushButton(false);
			}
			this.PopUpObject = ResourceManager.CreatePoupImageGUIPrefab(this.popUpPrefabName);
			PopupImageGUI popupGUI = (this.PopUpObject != null) ? this.PopUpObject.GetComponent<PopupImageGUI>() : null;
			if (this.PopUpObject != null)
			{
				this.PopUpObject.SetActive(true);
				Transform popupTransform = this.PopUpObject.transform;
				// The popup is parented under the UI camera's first child and reset to the origin
				// and unit scale.
				popupTransform.parent = GUIManager.uiCamera.transform.GetChild(0).transform;
				popupTransform.localPosition = Vector3.zero;
				popupTransform.localScale = Vector3.one;
				// Removing the handler before adding it keeps a single close subscription.
				popupGUI.OnCloseEventHandler -= new PopupImageGUI.CloseHandler(this.OnExitButton);
				popupGUI.OnCloseEventHandler += new PopupImageGUI.CloseHandler(this.OnExitButton);
				this.SetShowText();
				if (!string.IsNullOrEmpty(this.textContent))
				{
					string[] texts = this.textContent.Split(new char[]
					{
						'/'
					});
					for (int i = 0; i < texts.Length; i++)
					{
						popupGUI.SetText(i, texts[i]);
					}
				}
				GUIManager.instance.CloseWindow(WindowType.GameGUI);
			}
			// The popup was shown on this call; completion waits for it to close.
			return false;
		}
		return false;
	}

	protected override void DoComplete()
	{
		if (this.IsStopButton)
		{
			TutorialManager.instance.SetStopPushButton(true);
		}
	}

	public override void SelfDestroyScript()
	{
		base.SelfDestroyScript();
	}

	public override void OnSkipEventScript()
	{
		this.DestoryObject();
		this.excutionMode = EventAction.ExcutionMode.Completion;
		UtilFunc.Destroy(this);
	}

	private void OnBackButton(GameObject go)
	{
		this.OnSkipButton(go, true);
	}

	private void OnSkipButton(GameObject go, bool pressed)
	{
		InputController.instance.isDialogIngInBackButton = false;
		InputController.instance.RemoveAtPopupAction(new UIEventListener.VoidDelegate(this.OnBackButton));
		this.IsDestoryObj = true;
		if (this.PopUpObject != null)
		{
			iTween.ScaleTo(this.PopUpObject, iTween.Hash(new object[]
			{
				"scale",
				Vector3.zero,
				"time",
				0.2f
			}));
		}
	}

	private void DestoryObject()
	{
		if (this.PopUpObject != null)
		{
			UtilFunc.Destroy(this.PopUpObject);
		}
		// Completion is marked even when no popup object exists.
		this.IsComplete = true;
		this.IsDestoryObj = false;
		// Closing the Tutorial_10 popup also sets the spawn select tutorial to step 1.
		if (string.Equals("Tutorial_10", this.popUpPrefabName))
		{
			SpawnSelectItemGUI spawnSelectItemGUI = GUIManager.instance.GetWindow(WindowType.SpawnSelectItemGUI) as SpawnSelectItemGUI;
			spawnSelectItemGUI.tutorialStep = 1;
		}
	}

	private void OnExitButton()
	{
		this.OnSkipButton(null, true);
	}

	protected override void OnDestroy()
	{
		base.OnDestroy();
		// Handles destruction before the popup closed: the popup is removed and a closed game GUI
		// is reopened.
		this.DestoryObject();
		WindowGUI window = GUIManager.instance.GetWindow(WindowType.GameGUI);
		if (window != null && !window.isOpened)
		{
			GUIManager.instance.OpenWindow(WindowType.GameGUI);
		}
	}

	private void SetShowText()
	{
		bool foundText = false;
		// Falls back to the raw index when the hex conversion returns -1 or the converted id gives
		// empty text.
		int convertedIndex = DataFunc.ConverHexToDec(this.labeTextIndex);
		if (convertedIndex != -1)
		{
			foundText = true;
			this.textContent = StringTableManager.instance.GetDataId(convertedIndex);
			if (string.IsNullOrEmpty(this.textContent))
			{
				foundText = false;
			}
		}
		if (!foundText)
		{
			this.textContent = StringTableManager.instance.GetDataId(this.labeTextIndex);
		}
	}

	public override string ExtractionSetupDataToStr()
	{
		string setupData = base.ExtractionSetupDataToStr();
		setupData += GameEventParser.StrdataSpliter(this.popUpPrefabName);
		return setupData + GameEventParser.StrdataSpliter(this.labeTextIndex.ToString());
	}

	public override int SelfSetupData(params string[] datas)
	{
		int dataIdx = base.SelfSetupData(datas);
		this.popUpPrefabName = GameEventParser.GetStrDataCheck(datas, dataIdx++);
		// Strips carriage returns left in the parsed prefab name.
		this.popUpPrefabName = this.popUpPrefabName.Replace("\r", string.Empty);
		this.labeTextIndex = GameEventParser.GetStrTypeInt(datas, dataIdx++);
		// Text is looked up here at parse time and again when the popup opens.
		this.SetShowText();
		return 0;
	}
}
