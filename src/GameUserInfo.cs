/*
 * Base record of another player, holding user ID (starting at -1), nickname, lord level and first
 * creature, all read-only to outside code.
 */
using UnityEngine;

public class GameUserInfo
{
	protected long _userId = -1;	public long userId		{ get { return _userId; } }
	protected string _nickName;		public string nickName	{ get { return _nickName; } }
	protected int _lordLevel;		public int lordLevel	{ get { return _lordLevel; } }
	protected InventoryCreatureData _firstCreatureData;
	public InventoryCreatureData firstCreatureData
	{
		get { return _firstCreatureData; }
	}

	public GameUserInfo()
	{
	}

	private static long fakeInstanceID = 0;
}
