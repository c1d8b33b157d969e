/*
 * Shows the sprite slot matching a skill target tile type, first hiding a fixed set of other slots
 * chosen by the type's group.
 */
using UnityEngine;
public class SkillTargetTileIcon : MonoBehaviour
{
    /// <summary>
    /// Indexed by the integer value of SkillTargetTileType, so every enum value passed in must fall
    /// within this array's length.
    /// </summary>
    [SerializeField] UISprite[] uiTiles = new UISprite[5];

    void Awake()
    {

    }

    void OnEnable()
    {
    }

    void OnDisable()
    {
    }

    void Start()
    {

    }

    void OnDestroy()
    {
    }

    public void UpdateTiles(SkillTargetTileType type)
    {
        // Each group hides only a fixed pair of slots, or all of them for EmptyTile; any slot not
        // hidden here keeps whatever state a previous call left.
        switch (type)
        {
            case SkillTargetTileType.EmptyTile:
                for (int i = 0; i < uiTiles.Length; i++)
                {
                    uiTiles[i].gameObject.SetActive(false);
                }
                break;
            case SkillTargetTileType.Caster:
            case SkillTargetTileType.Target:
                uiTiles[3].gameObject.SetActive(false);
                uiTiles[4].gameObject.SetActive(false);
                break;
            case SkillTargetTileType.AttackTile:
            case SkillTargetTileType.CastTile:
                uiTiles[2].gameObject.SetActive(false);
                uiTiles[1].gameObject.SetActive(false);
                break;
        }

        uiTiles[(int)type].gameObject.SetActive(true);
    }
}
