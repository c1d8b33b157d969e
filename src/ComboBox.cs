/*
 * Drives a drop-down list of SpriteOnOff buttons in which the current selection is shown On and
 * the rest Off. Clicking the drop-down toggle flips its state and raises OnOpenPopupEvent;
 * clicking a popup button goes through SetSelectIndex, which updates the button states and the
 * selected label and closes the toggle, then raises OnSelectPopupButtonEvent. Click handlers are
 * attached in OnEnable and detached in OnDisable, so re-enabling does not register them twice.
 * InitButtons shows only the first buttonCount buttons and sizes the background to match.
 */
using UnityEngine;

/**
 *  고정 사이즈의 팝업을 지원하는 콤보박스 클래스
 */
public class ComboBox : MonoBehaviour
{
	#region inspector variable

	[SerializeField] private UILabel		titleLabel;
	[SerializeField] private SpriteOnOff	dropDownToggle;
	[SerializeField] private SpriteOnOff[]	popupButtons;
	[SerializeField] private UILabel		selectedItemLabel;
	[SerializeField] private UISprite		backGround;
	[SerializeField] private UISprite[]		backGroundLine;
	/// <summary>
	/// Height of one popup button, used by InitButtons to size the background.
	/// </summary>
	[SerializeField] private int			btnHeight	= 85;
	
	#endregion inspector variable

	public delegate void OnOpenPopupHandler();
	public event OnOpenPopupHandler OnOpenPopupEvent;
	public delegate void OnSelectPopupButtonHandler( int index );
	public event OnSelectPopupButtonHandler OnSelectPopupButtonEvent;
	
	private int   selectedIndex;
	/// <summary>
	/// When true, clicking the already selected button raises no event; when false every click on a
	/// button raises it.
	/// </summary>
	private bool _isNotifyWhenSelectChange;
	public bool isNotifyWhenSelectChange
	{
		get { return _isNotifyWhenSelectChange; }
		set { _isNotifyWhenSelectChange = value; }
	}

	// Awake
	void Awake()
	{
		if( titleLabel != null )
			titleLabel.text = StringTableManager.GetString( UIText.SortTitle );
	}

	void OnEnable()
	{
		if( dropDownToggle != null )
			UIEventListener.Get( dropDownToggle.gameObject ).onClick += this.OnClickDropDownToggle;
		for( int i = 0; i < popupButtons.Length; i++ )
			UIEventListener.Get( popupButtons[i].gameObject ).onClick += this.OnClickPopupButton;
	}

	void OnDisable()
	{
		if( dropDownToggle != null )
		{
			// Collapses the drop-down when the combo box is disabled, so it reappears closed.
			dropDownToggle.state = ButtonState.Off;
			UIEventListener.Get( dropDownToggle.gameObject ).onClick -= this.OnClickDropDownToggle;
		}
		for( int i = 0; i < popupButtons.Length; i++ )
		{
			if( popupButtons[i] == null )
				continue;
			UIEventListener.Get( popupButtons[i].gameObject ).onClick -= this.OnClickPopupButton;
		}
	}

	/**
     * 타이틀 이름 변경
     */
	public void SetTitleLabel( string name )
	{
		if( titleLabel != null )
			titleLabel.text = name;
	}

	/**
	 *  팝업 버튼 이름 변경
	 */
	public void SetPopupButtonName( int index, string buttonName )
	{
		popupButtons[index].SetLabel( buttonName );
	}

	/**
     * 선택 인덱스 설정
     */
	public void SetSelectIndex( int index )
	{
		// Stored before the length check, so with no buttons the index is kept as given.
		selectedIndex = index;

		if( popupButtons.Length == 0 )
			return;

		// An index past the end falls back to 0; e.g. index 5 with 3 buttons selects button 0.
		if( popupButtons.Length <= selectedIndex )
			selectedIndex = 0;

		// 콤보 박스 팝업 출력..
		for( int i = 0; i < popupButtons.Length; i++ )
		{
			if( i == selectedIndex )
				popupButtons[i].state = ButtonState.On;
			else
				popupButtons[i].state = ButtonState.Off;
		}

		if( selectedItemLabel != null )
			selectedItemLabel.text = popupButtons[selectedIndex].GetOnLabel();

		if( dropDownToggle != null )
			dropDownToggle.state = ButtonState.Off;
	}
	public int GetSelectIndex()
	{
		return selectedIndex ;
	}
	public int IndexCount()
	{
		return popupButtons.Length ;
	}

	public void CloseWindow()
	{
		if( dropDownToggle != null )
			dropDownToggle.state = ButtonState.Off;
	}
	
	// OnClickDropDown Toggle
	private void OnClickDropDownToggle( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		if( dropDownToggle != null )
		{
			if( dropDownToggle.state == ButtonState.On )
				dropDownToggle.state = ButtonState.Off;
			else
				dropDownToggle.state = ButtonState.On;
		}
		if( OnOpenPopupEvent != null )
		{
			OnOpenPopupEvent();
		}
	}

	// OnClickPopupButton
	private void OnClickPopupButton( GameObject go )
	{
		SoundManager.PlayTouchSound( UITouchSoundType.ButtonOK );
		for( int i = 0; i < popupButtons.Length; i++ )
		{
			// Matches the clicked GameObject against each button to recover its index.
			if( popupButtons[i].gameObject != go )
				continue;

			// Decided before SetSelectIndex, because that call overwrites selectedIndex with i.
			bool fireEvent = selectedIndex != i ? true : false;
			if (!_isNotifyWhenSelectChange) 
			{
				fireEvent = true;
			}

			SetSelectIndex( i );

			if( fireEvent ) 
			{
				if( OnSelectPopupButtonEvent != null )
				{
					OnSelectPopupButtonEvent( i );
				}
			}
			break;
		}
	}

	#region popup button 설정 UI (ex. 전승 popup)
	/**
	 *  버튼 숫자 설정
	 */
	public void InitButtons(int buttonCount)
	{
		if (popupButtons == null)
			return;

		for(int i=0; i<popupButtons.Length; i++)
		{
			if (i < buttonCount)
			{
				popupButtons[i].gameObject.SetActive(true);
			}
			else
			{
				popupButtons[i].gameObject.SetActive(false);
			}
		}
		
		if (backGroundLine == null)
			return;
		
		for(int i=0; i<backGroundLine.Length; i++)
		{
			if (i < buttonCount - 1)
			{
				backGroundLine[i].gameObject.SetActive(true);
			}
			else
			{
				backGroundLine[i].gameObject.SetActive(false);
			}
		}

		// 팝업 배경둥 설정.
		if (backGround == null)
			return;

		// Keeps the width and sets the height to one button height per visible button, e.g. 85 * 3
		// = 255.
		backGround.SetDimensions(backGround.width, btnHeight * buttonCount);
	}
	#endregion
}
