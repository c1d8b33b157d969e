using UnityEngine;

/// <summary>
/// The main lobby's gift button: it shows the first shop suggestion on offer now (its title and
/// picture) and a tap follows that suggestion, to its package popup or into the shop, which then
/// returns to the lobby. With nothing on offer the button hides.
/// </summary>
public class IntegratedShopPackageButton : MonoBehaviour
{
	[SerializeField]
	private UILabel uiTitleLabel;
	[SerializeField]
	private UISprite uiIcon;

	private ShopSuggestionTable currentData;

	private void Awake()
	{
		UIEventListener.Get(gameObject).onClick += OnButtonPressed;
	}

	public void SetDateMainLobby(ShopSuggestionTable[] table)
	{
		currentData = table != null && table.Length > 0 ? table[0] : null;
		if (currentData == null)
		{
			gameObject.SetActive(false);
			return;
		}

		uiTitleLabel.text = currentData.title;
		if (Global.IsValidValue(currentData.image))
		{
			uiIcon.atlas = AtlasManager.GetAtlasAsAtalsTableSprite(currentData.image);
			uiIcon.spriteName = SpriteManager.GetSpriteAsAtlasTableDisplay(currentData.image);
		}
	}

	private void OnButtonPressed(GameObject go)
	{
		if (currentData == null)
			return;

		if (!GameRule.CanOpenMenuByDungeonClear(MenuLockType.Shop))
		{
			SoundManager.PlayTouchSound(UITouchSoundType.ButtonCancel);
			AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString(MenuLockType.Shop));
			return;
		}

		SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);
		EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;
		EventGenerator.instance.OnShopOpenComplete += OnShopOpenComplete;
		ShopSuggestionTableManager.instance.ClickShopSuggestionTable(currentData.suggestionId);
	}

	private void OnShopOpenComplete()
	{
		EventGenerator.instance.OnShopOpenComplete -= OnShopOpenComplete;

		MainLobbyGUI mainGUI = GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI;
		if (mainGUI != null)
			mainGUI.CloseWindow();

		ShopTopInfoGUI shopTopMenuGUI = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;
		if (shopTopMenuGUI != null)
			shopTopMenuGUI.previousOpenWindowType = WindowType.MainLobby;
	}
}
