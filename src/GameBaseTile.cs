using UnityEngine;

/// <summary>
/// Base of the map tiles: the tile's place in the map (indexY floor, indexZ row, indexX column)
/// and its drawing depth. GameMapTile adds the game's part.
/// </summary>
public class GameBaseTile : MonoBehaviour
{
	[SerializeField]
	private int _indexX;
	[SerializeField]
	private int _indexY;
	[SerializeField]
	private int _indexZ;
	[SerializeField]
	private int _depth;

	public int indexX
	{
		get { return _indexX; }
		set { _indexX = value; }
	}

	public int indexY
	{
		get { return _indexY; }
		set { _indexY = value; }
	}

	public int indexZ
	{
		get { return _indexZ; }
		set { _indexZ = value; }
	}

	public virtual int depth
	{
		get { return _depth; }
		set { _depth = value; }
	}

	/// <summary>
	/// Tiles alternate like a chessboard: odd when row plus column is odd.
	/// </summary>
	public bool IsOdd()
	{
		return (indexX + indexZ) % 2 != 0;
	}

	/// <summary>
	/// Puts the tile at a new place of the map: position, indices, depth and name.
	/// </summary>
	public void MoveToOtherTile(Vector3 localPosition, int newIndexY, int newIndexZ, int newIndexX, int newDepth, string newName)
	{
		transform.localPosition = localPosition;
		indexY = newIndexY;
		indexZ = newIndexZ;
		indexX = newIndexX;
		depth = newDepth;
		name = newName;
	}
}
