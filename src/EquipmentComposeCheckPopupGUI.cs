/*
 * Confirmation popup for equipment composition that hands its content to one of two check-logic
 * components on the same GameObject and reports the user's choice. A caller picks the logic by
 * EquipComposeCheckLogicType through one of the Set methods, then subscribes to OnResultHanlder.
 * OK raises true and Cancel raises false; each plays a touch sound first and closes the window
 * afterwards. OnEnable registers the click and input handlers, and OnDisable removes them and
 * clears all subscribers.
 */
using UnityEngine;

public class EquipmentComposeCheckPopupGUI : WindowGUI
{
	[SerializeField]
	public UILabel titleLabel;
	[SerializeField]
	public UILabel explainLabel;
	[SerializeField]
	public UILabel meterialLabel;
	[SerializeField]
	public UILabel resultLabel;
	[SerializeField]
	public UIButton cancelButton;
	[SerializeField]
	public UIButton OKButton;
	[SerializeField]
	public GameObject[] iconParents = new GameObject[3];

	/// <summary>
	/// Filled in Awake from components on this GameObject; each index matches the integer value of
	/// EquipComposeCheckLogicType.
	/// </summary>
	EquipmentComposeCheckLogicBase[] checkLogics = new EquipmentComposeCheckLogicBase[2];
	/// <summary>
	/// Set only by EnableCheckLogic; stays unchanged when the type maps to no index.
	/// </summary>
	EquipmentComposeCheckLogicBase currentLogic;

	public delegate void DelegateResultHanlder(bool isOK);
	public event DelegateResultHanlder OnResultHanlder;

	#region Override Functions
	protected override void Awake()
	{
		// ボタンの表示
		cancelButton.titleText = StringTableManager.GetString( UIText.Cancel );
		OKButton.titleText = StringTableManager.GetString( UIText.OK );
		
		checkLogics[0] = GetComponent<EquipmentDivertCheckPopup>();
		checkLogics[1] = GetComponent<EquipmentTranscendCheckPopup>();
	}

	protected override void OnEnable()
	{
		// Registers OnClickCancelButton with the input controller; OnDisable removes the same
		// delegate.
		InputController.instance.PushPopup( OnClickCancelButton, false );

		// ボタン
		UIEventListener.Get( cancelButton.gameObject ).onClick += OnClickCancelButton;
		UIEventListener.Get( OKButton.gameObject ).onClick += OnClickOKButton;
	}

	protected override void OnDisable()
	{
		// Subscribers are dropped on every disable, so callers must subscribe again for each
		// opening.
		OnResultHanlder = null;

		// 入力解除
		if( InputController.instance != null )
		{
			InputController.instance.RemoveAtPopupAction( OnClickCancelButton );
		}

		//ボタン
		if (cancelButton != null)
		{
			UIEventListener.Get( cancelButton.gameObject ).onClick -= OnClickCancelButton;
		}
		if (OKButton != null)
		{
			UIEventListener.Get( OKButton.gameObject ).onClick -= OnClickOKButton;
		}
	}

	protected override void Start()
	{
	}

	protected override void OnDestroy()
	{
	}

	public override bool OpenWindow()
	{
		return base.OpenWindow();
	}
	
	public override bool CloseWindow()
	{
		return base.CloseWindow();
	}
	#endregion

	/// <summary>
	/// ロジックを切り替え、情報を設定する
	/// </summary>
	public void SetDivertInfo(InventoryEquipmentData baseEquipData, int costItemID, int costCount, int resultEquipTableID, EquipComposeCheckLogicType type)
	{
		// Must run before currentLogic is used, because it selects and enables the logic that
		// receives the data.
		EnableCheckLogic(type);
		currentLogic.SetDivertInfo(baseEquipData, costItemID, costCount, resultEquipTableID);
	}
	public void SetEquipMaterial(InventoryEquipmentData baseEquipData, InventoryEquipmentData materialEquipData, EquipComposeCheckLogicType type)
	{
		EnableCheckLogic(type);
		currentLogic.SetEquipMaterial(baseEquipData, materialEquipData);
	}
	public void SetItemMaterial(InventoryEquipmentData baseEquipData, InventoryItemData materialItemData, EquipComposeCheckLogicType type)
	{
		EnableCheckLogic(type);
		currentLogic.SetItemMaterial(baseEquipData, materialItemData);
	}


	/// <summary>
	/// ロジックを選択する
	/// </summary>
	private void EnableCheckLogic(EquipComposeCheckLogicType type)
	{
		for (int i = 0; i < checkLogics.Length; i++)
		{
			// Example: a type with integer value 1 enables checkLogics[1] and disables index 0; a
			// value outside 0..1 disables both.
			if ((int)type == i) {
				checkLogics[i].enabled = true;
				currentLogic = checkLogics[i];
			}else{
				checkLogics[i].enabled = false;
			}
		}
	}

	#region delegate functions
	private void OnClickCancelButton(GameObject go)
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );	

		// False means cancelled; handlers run before CloseWindow is called.
		if (OnResultHanlder != null)
		{
			OnResultHanlder(false);
		}
		CloseWindow();
	}

	private void OnClickOKButton(GameObject obj)
	{
		// 決定SE
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK);	

		// True means confirmed; handlers run before CloseWindow is called.
		if (OnResultHanlder != null)
		{
			OnResultHanlder(true);
		}

		CloseWindow();
	}
	#endregion
}
