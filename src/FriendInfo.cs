using System;

/// <summary>
/// A friend, friend request, searched lord or mercenary candidate as the lobby holds it: the
/// server's LordFriend row with its lent creature built as the first creature.
/// </summary>
public class FriendInfo : GameUserInfo
{
	private FriendType _friendType;
	public FriendType friendType
	{
		get { return _friendType; }
	}

	private long _listIndex;
	public long listIndex
	{
		get { return _listIndex; }
	}

	private DateTime _lastPlayTime;
	public DateTime lastPlayTime
	{
		get { return _lastPlayTime; }
	}

	/// <summary>
	/// Set once friendship points went to this friend today; the daily reset clears it.
	/// </summary>
	private bool _isSendPoint = false;
	public bool isSendPoint
	{
		get { return _isSendPoint; }
		set { _isSendPoint = value; }
	}

	private string _line;
	private CreatureInfo _hiredSoldier;

	public FriendInfo(LordFriend lordFriend, FriendType friendType)
	{
		_friendType = friendType;
		_listIndex = lordFriend.list_idx;
		_userId = lordFriend.friend_idx;
		_nickName = lordFriend.friend_nick;
		_lordLevel = lordFriend.lord_level;
		_line = lordFriend.line;
		_lastPlayTime = lordFriend.last_play_date;
		_hiredSoldier = lordFriend.hired_soldier;
		_isSendPoint = lordFriend.is_send_point;

		// A row without a lent creature (e.g. a friend request) has no first creature.
		if (_hiredSoldier != null)
		{
			_firstCreatureData = new InventoryCreatureData(_hiredSoldier, LordType.Friend);
		}
	}

	/// <summary>
	/// Replaces the first creature by the mercenary as the server fitted it out for a dungeon.
	/// </summary>
	public void SetMecenary(InventoryCreatureData mercenaryCreatureData)
	{
		_firstCreatureData = mercenaryCreatureData;
	}

	/// <summary>
	/// Back to the server's row form, as the battle snapshot keeps the mercenary's friend.
	/// </summary>
	public LordFriend ConvertFriendInfo()
	{
		LordFriend lordFriend = new LordFriend();
		lordFriend.list_idx = _listIndex;
		lordFriend.friend_idx = _userId;
		lordFriend.friend_nick = _nickName;
		lordFriend.lord_level = _lordLevel;
		lordFriend.line = _line;
		lordFriend.last_play_date = _lastPlayTime;
		lordFriend.hired_soldier = _hiredSoldier;
		return lordFriend;
	}
}
