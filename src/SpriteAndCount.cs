/*
 * Shows a sprite next to a count. UpdateDisplay can swap the atlas, then sets the sprite name and
 * prints the count through a localized integer format.
 */
using System;
using UnityEngine;

public class SpriteAndCount : MonoBehaviour
{
    [SerializeField] private UISprite uiImage;
    [SerializeField] private UILabel uiCount;

    private void Awake()
    {
    }

    private void OnEnable()
    {
    }

    private void OnDisable()
    {
    }

    private void Start()
    {
    }

    private void OnDestroy()
    {
    }

    public void UpdateDisplay(string spriteName, int count, UIAtlas atlas = null)
    {
        // Passing no atlas keeps the current one, so spriteName must exist in that atlas.
        if (atlas != null)
        {
            this.uiImage.atlas = atlas;
        }
        this.uiImage.spriteName = spriteName;
        this.uiCount.text = String.Format(StringTableManager.GetString(UIText.StatInteger), count);
    }
}
