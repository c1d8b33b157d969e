/*
 * Fills the loading screen's creature panel with a random creature. It sets the creature's title,
 * name, illustration and combat type, one random comment with an optional face overlay, and a
 * random background. UpdateDisplay is the only entry point and does all the work in
 * RandomCreatureIllust. OnDestroy drops both atlas references the panel set.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadingCreatureUI : MonoBehaviour
{
    [SerializeField] UISprite uiCreatureIllust;
    [SerializeField] UISprite uiFace;
    [SerializeField] UILabel uiSpeech;
    [SerializeField] UILabel uiCreatureTitle;
    [SerializeField] UILabel uiCreatureName;
    [SerializeField] UISprite uiCreatureType;
    [SerializeField] UISprite uiBackground;

    public LoadingCreatureUI()
    {
    }

    void Awake()
    {
    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    void OnDestroy()
    {
        uiCreatureIllust.atlas = null;
        uiFace.atlas = null;
    }

    public void UpdateDisplay()
    {
        RandomCreatureIllust();
    }

    private void RandomCreatureIllust()
    {

        int maxCount = CreatureKindManager.instance.maxCount;
        int index = UtilFunc.RandomRange(0, maxCount - 1);
        CreatureKind data = CreatureKindManager.instance.GetCreatureKindAtIndex(index);
        // Draws again until GameRule.isLoadingHideCreature returns false for the picked creature.
        while (GameRule.isLoadingHideCreature(data.creatureData.creatureId))
        {
            index = UtilFunc.RandomRange(0, maxCount - 1);
            data = CreatureKindManager.instance.GetCreatureKindAtIndex(index);
        }
        uiCreatureTitle.text = data.creatureData.title;
        uiCreatureName.text = data.creatureData.name;

        string spriteName = data.creatureData.creatureIcon;

        spriteName = GameRule.GetCreatureIllustSpriteName(spriteName, 1);

        uiCreatureIllust.atlas = AtlasManager.GetAtlasAsCreatureIcon(AtlasType.PlayerIcon, spriteName);
        uiCreatureIllust.spriteName = spriteName;


        uiCreatureType.spriteName = SpriteManager.GetCombatType((CombatType)data.creatureData.combatType);


        // The numbering is formatted as hexadecimal text and converted back through
        // DataFunc.ConvertHexU32 to get the key for the comment lookup.
        int numbering = DataFunc.ConvertHexU32(data.numbering.ToString("X"));
        List<Comment> comments = CommentManager.GetDataListAdId(numbering, 1);
        int commentIDx = UtilFunc.RandomRange(0, comments.Count - 1);
        int creatureFace = -1;
        // With no comments, commentIDx becomes -1 and creatureFace stays -1. Otherwise
        // creatureFace comes from the picked comment, and any exception while reading it leaves it
        // at -1.
        if (comments.Count == 0)
        {
            commentIDx = -1;
        }
        else
        {
            try
            {
                creatureFace = comments[commentIDx].creatureFace;
            }
            catch (System.Exception)
            {

            }
        }

        // The no-content text is shown when there are no comments or the picked comment is empty;
        // the list is cleared afterwards.
        if (comments.Count == 0 || string.IsNullOrEmpty(comments[commentIDx].creatureComment))
        {
            uiSpeech.text = StringTableManager.GetString(UIText.BookNoneContent);
        }
        else
        {
            uiSpeech.text = comments[commentIDx].creatureComment;
        }
        comments.Clear();



        // The face overlay needs a valid, nonzero face value. It is looked up by the
        // illustration's sprite name, drawn from the same atlas, made pixel perfect and moved to
        // the face data's position.
        if (Global.IsInvalidValue(creatureFace) || creatureFace == 0)
        {
            uiFace.gameObject.SetActive(false);
        }
        else
        {
            FaceData fData = FaceDataManager.instance.GetFaceData(uiCreatureIllust.spriteName);
            string faceTex = FaceDataManager.instance.GetFaceName(fData, creatureFace);

            if (Global.IsInvalidValue(faceTex))
            {
                uiFace.gameObject.SetActive(false);
                // Returning here also skips the background choice, so the background keeps
                // whatever it showed before.
                return;
            }
            else
            {
                Vector3 position = FaceDataManager.instance.GetFacePosition(fData, creatureFace);

                uiFace.atlas = uiCreatureIllust.atlas;
                uiFace.spriteName = faceTex;
                uiFace.MakePixelPerfect();
                uiFace.transform.localPosition = position;
                uiFace.gameObject.SetActive(true);
            }
        }


        if (uiBackground != null)
        {
            // Each value picks one background: 0 and 1 use the Loading2 atlas, while 2 and any
            // other value use the Loading3 atlas.
            int val = UtilFunc.RandomRange(0, 3);
            if (val == 0)
            {
                uiBackground.atlas = AtlasManager.GetAtlasSelf(AtlasType.Loading2);
                uiBackground.spriteName = "Loading_bg_02";
            }
            else if (val == 1)
            {
                uiBackground.atlas = AtlasManager.GetAtlasSelf(AtlasType.Loading2);
                uiBackground.spriteName = "Loading_bg_03";
            }
            else if (val == 2)
            {
                uiBackground.atlas = AtlasManager.GetAtlasSelf(AtlasType.Loading3);
                uiBackground.spriteName = "Loading_bg_04";
            }
            else
            {
                uiBackground.atlas = AtlasManager.GetAtlasSelf(AtlasType.Loading3);
                uiBackground.spriteName = "Loading_bg_05";
            }
        }
    }
}
