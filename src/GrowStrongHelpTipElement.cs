/*
 * A guide topic button that remembers its detail id and label; pressing it opens the detail popup
 * for that id, with this button's text as the title.
 */
using UnityEngine;
using UnityEngine.UI;

public class GrowStrongHelpTipElement : WindowGUI
{
    [SerializeField]
	private UISprite uiIconSprite;
	[SerializeField]
	private UILabel uiContentLabel;

    private int detailElementId;

	public void SetupEelement(int detailIndex, string imagename, int labelId)
	{
        detailElementId = detailIndex;

		uiIconSprite.spriteName = imagename;

		uiContentLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(labelId));
	}

    public void OpenPopupWindow()
    {
        SoundManager.PlayTouchSound(UITouchSoundType.ButtonOK);

        EventGenerator.instance.UpdateGUI(GUIEventType.Create, WindowType.GrowStrongDetailPopupGUI);
        GrowStrongDetailHelpTipGUI tipGui = GUIManager.instance.GetWindow(WindowType.GrowStrongDetailPopupGUI) as GrowStrongDetailHelpTipGUI;
        // OpenWindow runs before CreateElements, so when the topic has no details, the popup's own
        // close removes the back action it just pushed.
        tipGui.OpenWindow();
        tipGui.CreateElements(detailElementId, uiContentLabel.text);
    }

}
