/*
 * Shows a series of numbered images that are downloaded one after another. UpdateGUI shows a
 * texture supplied by the caller and sets nIndex to 1. Each close press then disables the close
 * button, raises nIndex and starts LoadImage for the next number, so the first press asks for
 * image 2. A successful download shows the texture and enables close again. A failed download ends
 * the series: if the toggle sprite is on, the UTC date is saved through GameConfig, and then the
 * window closes and the tutorial and lobby checks run.
 */
using UnityEngine;
using System.Collections;

public class HitFaceImageGUI : WindowGUI
{
    [SerializeField] UIButton	uiCloseBtn;
    [SerializeField] UITexture	uiTexture;
	[SerializeField] UILabel uiLabelNoMorePopUpsToday;
    [SerializeField] GameObject uiSpritToogle;
    [SerializeField] GameObject uiButtonToogle;

    public int nIndex = -1;

	protected override void Awake()
	{
		if( uiLabelNoMorePopUpsToday != null )
			uiLabelNoMorePopUpsToday.text		= StringTableManager.GetString( UIText.NoMorePopUpsToday );
	}

	protected override void OnEnable()
	{
		if( uiCloseBtn != null )	UIEventListener.Get( uiCloseBtn.gameObject ).onClick += OnClickClose;
        if (uiButtonToogle != null) UIEventListener.Get(uiButtonToogle).onClick += OnClickToogle;

        if ( InputController.instance != null )
			InputController.instance.PushPopup(OnClickClose);
	}

	protected override void OnDisable()
	{
		if( uiCloseBtn != null )	UIEventListener.Get( uiCloseBtn.gameObject ).onClick -= OnClickClose;
        if (uiButtonToogle != null)    UIEventListener.Get(uiButtonToogle).onClick -= OnClickToogle;

        if ( InputController.instance != null )
			InputController.instance.RemoveAtPopupAction( OnClickClose );
	}

    public void UpdateGUI(Texture2D texture) {
        uiTexture.mainTexture = texture;
        nIndex = 1;
    }

    IEnumerator LoadImage(string url) {
        WWW www = new WWW(url);

        // Polls once per frame until the download finishes.
        while (!www.isDone) {
            yield return null;
        }
        
        if (www.error == null) {
            uiTexture.mainTexture	= www.texture;
            uiCloseBtn.GetComponent<BoxCollider>().enabled	= true;
        } else {
            if(uiSpritToogle.activeSelf) {
                System.DateTime timeNow = UtilFunc.GetUtcNow();
                // Year, month and day are joined without separators or padding, so month 1 day 12
                // and month 11 day 2 give the same text after the year.
                string date = timeNow.Year + "" + timeNow.Month + "" + timeNow.Day;
                GameConfig.instance.SetHitFaceImageTime(date);
            }

            GameConfig.instance.isFirstShowHitFaceImage = false;
            SoundManager.PlayTouchSound( UITouchSoundType.ButtonCancel );
            GUIManager.instance.CloseWindow( WindowType.HitFaceImageGUI );
			// The tutorial and lobby checks run only here, after the last image has failed to
			// load, not on each press.
			TutorialManager.instance.IsEnableStartTutorial();
			if(GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI != null)
				(GUIManager.instance.GetWindow(WindowType.MainLobby) as MainLobbyGUI).UpdateLateCheckProcess();
		}
    }

    void OnClickToogle(GameObject go) {
        if(uiSpritToogle != null) uiSpritToogle.SetActive(!uiSpritToogle.activeSelf);
	}

    void OnClickClose(GameObject go) {
        // Disabling the collider blocks repeated presses during a download, and LoadImage enables
        // it again only on success.
        uiCloseBtn.GetComponent<BoxCollider>().enabled = false;
        nIndex += 1;

        // The index goes straight after the fixed prefix and before .png, so nIndex 2 requests a
        // name ending in 2.png.
        string url = string.Format("{0}{1}.png", "http://cdn.gamestudio.example/images/aos/live/image_0", nIndex);
        StartCoroutine (LoadImage(url));
	}
}
