/*
 * Binds one lobby banner to a ShopSuggestionTable row through SetData, which must run before any
 * press. A press with a valid place opens that menu from the lobby. With an invalid place, it
 * first checks that the shop is unlocked and then opens the shop suggestion. OnShopOpenComplete
 * runs once: it unsubscribes itself, closes the main lobby, and sets the lobby as the shop top
 * menu's previous window.
 */
using UnityEngine;

public class LobbyBannerElements : MonoBehaviour
{
	public UILabel uiMainLabel;
	public UILabel uiSubLabel;
	public UISprite uiBannerImg;

	ShopSuggestionTable currentData = null;

	private void OnEnable()
	{
		UIEventListener.Get( gameObject ).onClick += OnBannerPressed;
	}

	private void OnDisable()
	{
		UIEventListener.Get( gameObject ).onClick -= OnBannerPressed;
	}

	public void SetData( ShopSuggestionTable tableData )
	{
		currentData	= tableData;
		
		uiMainLabel.text	= currentData.title;
		uiSubLabel.text		= currentData.desText;

		// The image is set only for a valid value, and otherwise the sprite keeps its current
		// atlas and name.
		if (Global.IsValidValue(tableData.image))
		{
			uiBannerImg.atlas				= AtlasManager.GetAtlasAsAtalsTableSprite( currentData.image );
			uiBannerImg.spriteName			= SpriteManager.GetSpriteAsAtlasTableDisplay( currentData.image );
		}
	}


	private void OnBannerPressed(GameObject go)
	{
		if( Global.IsInvalidValue( currentData.place ) )
		{
			if( GameRule.CanOpenMenuByDungeonClear( MenuLockType.Shop ) == false )
			{
				SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
				AlarmManager.instance.AlarmClientMessage(StringTableManager.GetString( MenuLockType.Shop ) );
				return;
			}
			
			// Removing before adding leaves exactly one subscription, even after repeated presses.
			EventGenerator.instance.OnShopOpenComplete			-= OnShopOpenComplete;
			EventGenerator.instance.OnShopOpenComplete			+= OnShopOpenComplete;
			ShopSuggestionTableManager.instance.ClickShopSuggestionTable(currentData.suggestionId);	
		}
		else
		{
			GameRule.MoveToMenuFromMainLobby( (MoveToMenuType)currentData.place, go );
		}
	}

	private void OnShopOpenComplete()
	{
		if( EventGenerator.instance != null )
			EventGenerator.instance.OnShopOpenComplete		-= OnShopOpenComplete;

		MainLobbyGUI mainGUI		= GUIManager.instance.GetWindow( WindowType.MainLobby ) as MainLobbyGUI;

		if( mainGUI != null )
		{
			mainGUI.CloseWindow();
		}

		ShopTopInfoGUI shopTopMenuGUI = GUIManager.instance.GetWindow(WindowType.ShopTopMenu) as ShopTopInfoGUI;

		if( shopTopMenuGUI != null )
		{
			shopTopMenuGUI.previousOpenWindowType = WindowType.MainLobby;
		}
	}
}
