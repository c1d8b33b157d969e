// Stand-in for 2D Toolkit's sprite collection: the collection's name and its sprite definitions by
// id; the atlas art itself is the renderer's part (written from the game's calls).
using UnityEngine;

public class tk2dSpriteCollectionData : MonoBehaviour
{
	public string spriteCollectionName;
	public tk2dSpriteDefinition[] spriteDefinitions = new tk2dSpriteDefinition[0];

	/// <summary>
	/// The id of the named sprite, or 0 when the collection has no such sprite.
	/// </summary>
	public int GetSpriteIdByName(string name)
	{
		int id = IndexOf(name);
		return id < 0 ? 0 : id;
	}

	internal int IndexOf(string name)
	{
		for (int i = 0; i < spriteDefinitions.Length; ++i)
		{
			if (spriteDefinitions[i] != null && spriteDefinitions[i].name == name)
			{
				return i;
			}
		}
		return -1;
	}
}

[System.Serializable]
public class tk2dSpriteDefinition
{
	public string name;
}
