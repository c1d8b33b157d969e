/*
 * Holds the title screen's serialized references: the logo, login buttons, censorship image, lobby
 * wait indicator, server button and popup, and version label. No logic is defined in this class.
 */
using UnityEngine;

public class TitleGUI : WindowGUI
{
    [SerializeField]
    private UISprite uiLogo;

    [SerializeField]
    private UIButton _uiLoginButton;
    [SerializeField]
    private UIButton _uiLoginWithAccountButton;
    [SerializeField]
    private UIButton _uiLoginWithGuestButton;


    [SerializeField]
    private UISprite uiCensorshipImage;

	[SerializeField]
	private GameObject uiWaitGoLobby;

	[SerializeField]
	private UILabel uiWaitGoLobbyLabel;

	[SerializeField]
	private UIButton uiServerButton;

	[SerializeField]
	private OptionServerPopupGUI uiServerPopup;

    [SerializeField] 
    private UILabel uiGameVersion;


    /// <summary>
    /// Read-only accessors for the three login buttons; the fields stay private.
    /// </summary>
    UIButton uiLoginButton
    { get { return _uiLoginButton; } }

    UIButton uiLoginWithAccountButton
    { get { return _uiLoginWithAccountButton; } }

    UIButton uiLoginWithGuestButton
    { get { return _uiLoginWithGuestButton; } }
}
