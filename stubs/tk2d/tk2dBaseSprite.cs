// Stand-in for 2D Toolkit's base sprite: which sprite of which collection it shows and its tint;
// drawing the sprite is the renderer's part (written from the game's calls).
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	public enum Anchor
	{
		UpperLeft, UpperCenter, UpperRight,
		MiddleLeft, MiddleCenter, MiddleRight,
		LowerLeft, LowerCenter, LowerRight
	}

	[SerializeField] tk2dSpriteCollectionData collection;
	[SerializeField] int _spriteId;
	[SerializeField] Color _color = Color.white;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public tk2dSpriteCollectionData Collection
	{
		get { return collection; }
	}

	public tk2dSpriteDefinition CurrentSprite
	{
		get { return collection == null ? null : collection.spriteDefinitions[_spriteId]; }
	}

	/// <summary>
	/// Switches to the named sprite of the current collection; false (and no change) when the
	/// collection has no sprite of that name.
	/// </summary>
	public bool SetSprite(string spriteName)
	{
		int id = collection == null ? -1 : collection.IndexOf(spriteName);
		if (id < 0)
		{
			return false;
		}
		_spriteId = id;
		return true;
	}
}
