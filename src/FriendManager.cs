/*
 * Keeps the signed-in player's friend data in one shared instance, with five lists indexed by the
 * integer value of FriendType, and returns the live lists to callers. Server data sets the friend
 * cap, and the add checks use that cap. Game-friend removals also count toward a daily removal
 * limit and update the "new" markers and menu notifications. The same lists feed an ES2 cache that
 * stores the lord's ID and each game friend's ID under tags. It also keeps the set of users asked
 * for friendship points, the "new friend" IDs and the largest slot-expansion shop ID seen.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class FriendManager
{
	//Field
	#region Instance
	private static readonly FriendManager _instance = new FriendManager();
	
	public static FriendManager instance
	{
		get { return _instance; }
	}
	
	private FriendManager()
	{
		// Field initializers run before this body, so the array of five slots already exists here.
		// Each FriendType value cast to int must fall in 0..4 to index it.
		for (int i = 0; i < 5; i++)
		{
			_friendContainer[i] = new List<FriendInfo>();
		}
	}
	#endregion Instance
	
	#region Get Set
	/// <summary>
	/// Stays 0 until UpdateServerData gets a positive friend_max, so IsEnableAddFriend refuses
	/// every add until then.
	/// </summary>
	private int				_maxGameFriend				= 0;
	public int maxGameFriend
	{
		get { return _maxGameFriend; }
	}

	private bool			_isTutorialDungeonList		= false;
	public bool isTutorialDungeonList
	{
		get { return _isTutorialDungeonList; }
		set { _isTutorialDungeonList = value; }
	}

	private string			_askBeFriendName			= null;
	public string askBeFriendName
	{
		get { return _askBeFriendName; }
		set { _askBeFriendName = value; }
	}

	private bool			_isShowNewMarkGameFriend	= false;
	public bool isShowNewMarkGameFriend
	{
		get { return _isShowNewMarkGameFriend; }
		set { _isShowNewMarkGameFriend = value; }
	}

	private bool			_isShowNewMarkAskFriend		= false;
	public bool isShowNewMarkAskFriend
	{
		get { return _isShowNewMarkAskFriend; }
		set { _isShowNewMarkAskFriend = value; }
	}
	#endregion Get Set
	
	#region Const
	public readonly string CacheFriendListPrefix = "FriendList";	// 친구 리스트 캐쉬 키 스트링 (local data 랑 충돌하지 않도록 local data 접합 단어들 추가 금지)
	#endregion Const

	//Variable
	private bool[]						isNeedUpdateGameFriendList		= new bool[5];
	
	/// <summary>
	/// Clear empties these lists in place and never replaces them, so a list reference obtained
	/// earlier stays valid and just becomes empty.
	/// </summary>
	private List<FriendInfo>[]			_friendContainer				= new List<FriendInfo>[5];
	
	/// <summary>
	/// User IDs with no duplicates, because AddAskBeFriendshipUser skips an ID already present.
	/// </summary>
	private List<long>					askBeFriendUserList				= new List<long>();
	
	/// <summary>
	/// IDs of game friends still flagged new. Removing a game friend drops its ID, and the
	/// FriendNewGet notification is turned off once this list is empty.
	/// </summary>
	private List<long>					newFriendList					= new List<long>();
	
	/// <summary>
	/// -1 means unset. SetFriendSlotExtendShopID only raises it, and Clear resets it to -1.
	/// </summary>
	private int							firendSlotExpandShopID			= -1;	// shop id 캐쉬

	//Function
	#region Clear
	public void Clear()
	{
		_maxGameFriend					= 0;
		_isTutorialDungeonList			= false;
		_askBeFriendName				= null;
		firendSlotExpandShopID			= -1;
		_isShowNewMarkGameFriend		= false;
		_isShowNewMarkAskFriend			= false;

		// Runs for every FriendType slot and clears the per-type refresh flags in the same pass.
		for (int i = 0; i < 5; i++)
		{
			Clear((FriendType)i);
			
			isNeedUpdateGameFriendList[i] = false;
		}
		
		askBeFriendUserList.Clear();
		
		newFriendList.Clear();
	}
	
	public void Clear(FriendType friendType)
	{
		_friendContainer[(int)friendType].Clear();
	}
	#endregion Clear

	#region Cache
	public string GetFriendCacheFileName()
	{
		// Joins the data path, the prefix and the lord ID. With prefix "FriendList" and lord ID 42
		// this gives "<path>/FriendList42".
		return string.Format("{0}/{1}{2}", Global.defaultDataPath, CacheFriendListPrefix, LordUserManager.instance.lordData.lordID);
	}

	public string GetFriendListCacheTag(long friendID)
	{
		// The same prefix and lord ID followed by "?tag=" and the given ID. For lord 42 and friend
		// 7 this gives "FriendList42?tag=7".
		return string.Format("{0}{1}?tag={2}", CacheFriendListPrefix, LordUserManager.instance.lordData.lordID, friendID);
	}
	#endregion Cache
	
	#region Server Data
	public void UpdateServerData(LordInfo lordInfo)
	{
		// A zero or negative cap is ignored: the old value is kept and no event is raised.
		if (lordInfo.friend_max > 0)
		{
			_maxGameFriend = lordInfo.friend_max;
			
			EventGenerator.instance.UpdateFriend(FriendEventType.UpdateMaxGameFriendCount);
		}
	}
	#endregion Server Data

	#region Friend List
	public void AddFriend(FriendType friendType, FriendInfo friendInfo)
	{
		// Game friends go to the front, so the latest added comes first. The other types are
		// appended.
		if (friendType == FriendType.Game)
		{
			_friendContainer[(int)friendType].Insert(0, friendInfo);
		}
		else
		{
			_friendContainer[(int)friendType].Add(friendInfo);
		}
	}

	public FriendInfo GetFriend(FriendType friendType, long friendID)
	{
		if (Global.IsInvalidValue(friendID))
			return null;

		foreach (FriendInfo info in _friendContainer[(int)friendType])
		{
			if (info.userId == friendID)
				return info;
		}
		return null;
	}

	public FriendInfo GetFriendAtIndex(FriendType friendType, int index)
	{
		if (index < 0)
			return null;
		
		if (index >= _friendContainer[(int)friendType].Count)
			return null;

		return _friendContainer[(int)friendType][index];
	}

	public FriendInfo GetFriendFromMercenary(FriendType friendType, long mercenaryID)
	{
		if (Global.IsInvalidValue(mercenaryID))
			return null;

		// Matches a friend by the instance ID of their first creature. Entries with no first
		// creature are skipped.
		foreach (FriendInfo info in _friendContainer[(int)friendType])
		{
			if (info.firstCreatureData == null)
				continue;

			if (info.firstCreatureData.instanceId == mercenaryID)
				return info;
		}
		return null;
	}

	public List<FriendInfo> GetFriendList(FriendType friendType)
	{
		// Returns the stored list itself, so a caller's changes to it change this manager's state.
		return _friendContainer[(int)friendType];
	}

	public int GetCount(FriendType friendType)
	{
		return _friendContainer[(int)friendType].Count;
	}

	public FriendInfo RemoveFriend(FriendType friendType, long friendID)
	{
		int index = 0;
		int oldCount = _friendContainer[(int)friendType].Count;
		FriendInfo retFriendInfo = null;
		// The loop breaks right after RemoveAt because enumerating a List that has been modified
		// throws on the next step. The index counter tracks the position that foreach does not
		// expose.
		foreach (FriendInfo info in _friendContainer[(int)friendType])
		{
			if (info.userId == friendID)
			{
				_friendContainer[(int)friendType].RemoveAt(index);
				// Each game-friend removal adds one to the daily RemoveFriendCount limit, creating
				// the daily entry on first use.
				if (friendType == FriendType.Game)
				{
					LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.RemoveFriendCount);
					if (limitCountInfo == null)
					{
						limitCountInfo = new LimitCountInfo(LimitCountType.RemoveFriendCount, LimitCountPeriodType.Daily);
						LimitCountManager.instance.AddLimitCount(limitCountInfo);
					}
					limitCountInfo.usedCount++;
					
					RemoveNewFriend(friendID);
				}
				retFriendInfo = info;
				break;
			}
			
			index++;
		}

		// Runs even when no friend matched, so FriendNewGet is turned off whenever the new-friend
		// list is empty.
		if (friendType == FriendType.Game)
		{
			if (newFriendList.Count <= 0)
				EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, false);
		}
		else
		if (friendType == FriendType.MakeFriend)
		{
			// FriendMadeNewGet is turned off only when this call took the MakeFriend list from
			// non-empty to empty.
			if (oldCount > 0)
			if (_friendContainer[(int)friendType].Count <= 0)
				EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, false);
		}

		return retFriendInfo;
	}
	
	public void RemoveFriendAt(FriendType friendType, int index)
	{
		if (index >= _friendContainer[(int)friendType].Count)
			return;

		int oldCount = _friendContainer[(int)friendType].Count;
		FriendInfo info = _friendContainer[(int)friendType][index];
		if (friendType == FriendType.Game)
		{
			LimitCountInfo limitCountInfo = LimitCountManager.instance.GetLimitCountInfo(LimitCountType.RemoveFriendCount);
			if (limitCountInfo == null)
			{
				limitCountInfo = new LimitCountInfo(LimitCountType.RemoveFriendCount, LimitCountPeriodType.Daily);
				LimitCountManager.instance.AddLimitCount(limitCountInfo);
			}
			limitCountInfo.usedCount++;

			// The user ID is read before RemoveAt, because afterwards this index points at the
			// next entry.
			RemoveNewFriend(_friendContainer[(int)friendType][index].userId);
		}
		_friendContainer[(int)friendType].RemoveAt(index);

		if (friendType == FriendType.Game)
		{
			if (newFriendList.Count <= 0)
				EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendNewGet, false);
		}
		else
		if (friendType == FriendType.MakeFriend)
		{
			if (oldCount > 0)
			if (_friendContainer[(int)friendType].Count <= 0)
				EventGenerator.instance.UpdateMenuNotify(MenuNotifyType.FriendMadeNewGet, false);
		}
	}
	#endregion Friend List
	
	#region Need Update(Server)
	public void SetNeedUpdateList(FriendType friendType, bool isNeed)
	{
		isNeedUpdateGameFriendList[(int)friendType] = isNeed;
	}

	public bool IsNeedUpdateList(FriendType friendType)
	{
		return isNeedUpdateGameFriendList[(int)friendType];
	}
	#endregion Need Update(Server)
	
	#region Reset Daliy
	public void ResetDaliyData()
	{
		// Only each friend's isSendPoint flag is reset. The lists and their entries stay in place.
		for (int index = 0; index < _friendContainer.Length; index++)
		{
			List<FriendInfo> friendContainer = _friendContainer[index];
			for (int i = 0; i < friendContainer.Count; i++)
			{
				FriendInfo friendInfo = friendContainer[i];
				friendInfo.isSendPoint = false;
			}
		}
	}
	#endregion Reset Daliy

	private class FriendInfoComparer : IComparer<FriendInfo>
	{
		public int Compare(FriendInfo lhs, FriendInfo rhs)
		{
			// Entries with no first creature sort after all others and compare as equal among
			// themselves.
			if (lhs.firstCreatureData == null) return rhs.firstCreatureData == null ? 0 : 1;
			if (rhs.firstCreatureData == null) return -1;

			// Sorts by first-creature level, highest first. With lhs level 10 and rhs level 30 the
			// result is 20, so lhs sorts after rhs. List.Sort is not stable, so friends with equal
			// levels may change order.
			return rhs.firstCreatureData.level - lhs.firstCreatureData.level;
		}
	}
	
	#region Sort
	public void Sort(FriendType friendType)
	{
		_friendContainer[(int)friendType].Sort(new FriendInfoComparer());
	}
	#endregion Sort

	#region Add Friend
	/// <summary>
	/// The checks run in order: friend cap, the player's own ID, then an existing game friend. The
	/// first failure shows its alarm when isShowAlarmMessage is true and returns false.
	/// </summary>
	public bool IsEnableAddFriend(long userID, bool isShowAlarmMessage = true)
	{
		// max 비교 전에 Count 함수 부터 수행하자.
		if (instance.GetCount(FriendType.Game) >= instance.maxGameFriend)
		{
			if (isShowAlarmMessage)
				AlarmManager.instance.AlarmClientMessage(ErrorCodes.ERROR_FRIEND_OVER_COUNT);
			return false;
		}
		
		if (userID == LordUserManager.instance.myLordData.lordID)
		{
			if (isShowAlarmMessage)
				AlarmManager.instance.AlarmClientMessage(ClientMessage.CannotMakeFriendMySelf);
			return false;
		}
		
		FriendInfo friendInfo = GetFriend(FriendType.Game, userID);
		if (friendInfo != null)
		{
			if (isShowAlarmMessage)
			{
				string message = string.Format(StringTableManager.GetString(ErrorCodes.ERROR_FRIEND_ALREADY_HAS), friendInfo.nickName);
				AlarmManager.instance.AlarmClientMessage(message);
			}
			return false;
		}

		return true;
	}

	public void RequestAddFriend(long userID, string userName)
	{
		if (!IsEnableAddFriend(userID))
		{
			return;
		}

		// The name is stored only after the checks pass and before the request is sent.
		this.askBeFriendName = userName;

		NetworkManager.instance.SendReqAddFriend(userID);
	}
	#endregion Add Friend

	#region Ask Friendship Point
	public void AddAskBeFriendshipUser(long userID)
	{
		if (IsHaveAskBeFriendUser(userID))
			return;
		
		askBeFriendUserList.Add(userID);
	}
	
	public void RemoveAskBeFriendshipUser(long userID)
	{
		// Removes the first match. AddAskBeFriendshipUser prevents duplicates, so this removes
		// that user entirely.
		askBeFriendUserList.Remove(userID);
	}
	
	public bool IsHaveAskBeFriendUser(long userID)
	{
		for (int index = 0; index < askBeFriendUserList.Count; index++)
		{
			if (askBeFriendUserList[index] == userID)
			{
				return true;
			}
		}
		return false;
	}
	#endregion Ask Friendship Point
	
	#region New Friend
	public void AddNewFriend(long userID)
	{
		if (IsNewFriend(userID))
			return;

		newFriendList.Add(userID);
	}

	public void RemoveNewFriend(long userID)
	{
		newFriendList.Remove(userID);
	}

	public bool IsNewFriend(long userID)
	{
		for (int index = 0; index < newFriendList.Count; index++)
		{
			if (newFriendList[index] == userID)
			{
				return true;
			}
		}
		return false;
	}

	public void ClearNewFriendList()
	{
		newFriendList.Clear();
	}
	#endregion New Friend
	
	#region Slot Expand
	public void SetFriendSlotExtendShopID(int shopID)
	{
		// Keeps the largest ID offered. A smaller or equal ID leaves the cached value unchanged.
		if (firendSlotExpandShopID < shopID)
		{
			firendSlotExpandShopID = shopID;
		}
	}

	public int GetFriendSlotExtendShopID()
	{
		if (Global.IsInvalidValue(firendSlotExpandShopID))
			return 1441793; // 0x00160001

		// Formats the cached ID as uppercase hex text. Both the text from position 4 on and the
		// whole text must parse as decimal ints, or the default is returned. The parsed whole
		// number is then incremented and its decimal text passed to DataFunc.ConvertHexU32. For
		// hex text "160001", 160001 becomes 160002 and "160002" is converted.
		string hexStr = firendSlotExpandShopID.ToString("X");
		string classStr = hexStr.Substring(4);

		int hexClassStr = 0;
		int hexFirendSlot = 0;
		if (!int.TryParse(classStr, out hexClassStr))
			return 1441793; // 0x00160001

		if (!int.TryParse(hexStr, out hexFirendSlot))
			return 1441793; // 0x00160001

		hexFirendSlot++;	// +1

		hexFirendSlot = DataFunc.ConvertHexU32(hexFirendSlot.ToString());

		return hexFirendSlot;
	}
	#endregion Slot Expand
	
	#region Cache
	public void UpdateGameFriendListCache()
	{
		// Deletes the old cache file first, so friends removed since the last save do not remain
		// in it. Then the lord's own ID is saved under its own tag, and each game friend's ID
		// under the friend's tag.
		ES2.Delete(GetFriendCacheFileName());
		
		long lordID			= LordUserManager.instance.lordData.lordID;
		string cacheTag		= GetFriendListCacheTag(lordID);
		ES2.Save(lordID, cacheTag);

		foreach (FriendInfo info in _friendContainer[(int) FriendType.Game])
		{
			long userID				= info.userId;
			string friendCacheTag	= instance.GetFriendListCacheTag(userID);
			ES2.Save(userID, friendCacheTag);
		}
	}
	#endregion Cache
}
