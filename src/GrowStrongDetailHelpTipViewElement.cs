/*
 * Fills one guide detail view from a GuideDetail. The headline and body text are looked up in the
 * string table after converting their hex ids, and the character and main images each get an atlas
 * and a sprite name. Any widget left unassigned is skipped, so a view may show only part of the
 * detail.
 */
using UnityEngine;

public class GrowStrongDetailHelpTipViewElement : MonoBehaviour {

    [SerializeField]
    private UILabel uiContentLabel;
    [SerializeField]
    private UISprite uiCharacterSprite;
    [SerializeField]
    private UISprite uiMainSprite;
    [SerializeField]
    private UILabel uiTextLabel;

    public void SetUpdateContens(GuideDetail guidinfo)
    {
        if (uiContentLabel != null)
        {
            uiContentLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(guidinfo.strapline));
        }

        if (uiTextLabel != null)
        {
            uiTextLabel.text = StringTableManager.instance.GetDataId(DataFunc.ConverHexToDec(guidinfo.content1Text));
        }

        if (uiCharacterSprite != null)
        {
            uiCharacterSprite.atlas = AtlasManager.GetAtlas(AtlasType.GuideImagePath, guidinfo.character1Atlas);
            uiCharacterSprite.spriteName = guidinfo.character1Img;
        }

        if (uiMainSprite != null)
        {
            uiMainSprite.atlas = AtlasManager.GetAtlas(AtlasType.GuideImagePath, guidinfo.content1Atlas);
            uiMainSprite.spriteName = guidinfo.content1Img;
        }
    }


}
