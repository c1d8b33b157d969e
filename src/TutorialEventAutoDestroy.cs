using UnityEngine;

/// <summary>
/// Put on a tutorial event object so that it removes itself when the scene it was made for is
/// left: one made in a dungeon goes when the game is no longer in the dungeon scene.
/// </summary>
public class TutorialEventAutoDestroy : MonoBehaviour
{
	public bool IsInDungeon;

	private void Update()
	{
		if (IsInDungeon && GameApp.instance.gameSceneType != GameSceneType.Dungeon)
			UtilFunc.Destroy(gameObject);
	}
}
