/*
 * Builds a banner carousel from the rows that GetDataByType(3) returns. SetData sorts the rows by
 * displayNum, ascending. It then destroys the old children, makes one banner per row, sorts and
 * wraps the content, and links page changes to the pagination group.
 */
using UnityEngine;
using System.Collections.Generic;

public class LobbyBannerList : MonoBehaviour 
{
	[SerializeField]
	private CustomWrapContent wrapContent;

	[SerializeField]
	private SpriteOnOffGroup pagenation;

	List<LobbyBannerElements> listItems = new List<LobbyBannerElements>();
	List<ShopSuggestionTable> dataList	= new List<ShopSuggestionTable>();

	protected void OnEnable()
	{		
	}

	protected void OnDisable()
	{
		// Unhooks the pagination while disabled, and SetData hooks it up again.
		wrapContent.updatePageDelegate = null;
	}

	public void SetData()
	{
		ShopSuggestionTable[] tableDatas	= ShopSuggestionTableManager.instance.GetDataByType( 3 );

		System.Array.Sort(tableDatas,
		                  (ShopSuggestionTable element1, ShopSuggestionTable element2) => {
			return element1.displayNum.CompareTo(element2.displayNum);
		});	

		dataList	= new List<ShopSuggestionTable> (tableDatas);
		
		listItems.Clear();
		wrapContent.DestroyAllChildObject();
				
			for( int i=0; i<dataList.Count; ++i )
				MakeBanner( dataList[i] );

			wrapContent.SortAlphabetically();
			wrapContent.WrapContent();

			// Looping is turned on only for two or more banners, and the pagination starts on page
			// 0.
			wrapContent.isLoop	= dataList.Count > 1;
			wrapContent.updatePageDelegate = pagenation.SetOn;

			pagenation.SetGroup( dataList.Count, 0 );
		
	}
	private void MakeBanner( ShopSuggestionTable data )
	{
		WidgetGUIPrefabs widgetGUIPrefabs	= GUIManager.instance.GetWindow(WindowType.WidgetGUIPrefabs) as WidgetGUIPrefabs;

		listItems.Add( NGUITools.AddChild(wrapContent.gameObject, widgetGUIPrefabs.lobbyBannerElement.gameObject).GetComponent<LobbyBannerElements>() );
		// Names are zero-padded to three digits (element_000, element_001, and so on), so
		// SortAlphabetically keeps the displayNum order for up to 1000 banners.
		listItems[listItems.Count-1].name	= string.Format( "element_{0:000}", listItems.Count-1 );
		listItems[listItems.Count-1].SetData(data);
	}

}
