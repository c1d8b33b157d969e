// Plain stand-in of the game's server: friends (list, requests, search by nick name, add, accept, remove, visit) and the mercenary a lord lends them.
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		void AddFriendHandlers()
		{
			Add("GET_FRIEND_LIST", r => new JsonObject { ["friend_lists"] = Friends(r.Account.Friends, r.Account) });
			Add("GET_FRIEND_REQ_LIST", r => new JsonObject { ["friend_req_lists"] = Friends(r.Account.FriendRequests) });
			Add("REQ_SEARCH_FRIEND", SearchFriend);
			Add("REQ_ADD_FRIEND", AddFriend);
			Add("ACCEPT_FRIEND", AcceptFriend);
			Add("REQ_REMOVE_FRIEND", RemoveFriend);
			Add("VISIT_FRIEND", VisitFriend);
			Add("SET_HIRED_SOLDIER", SetHiredSoldier);
			Add("GET_HIRED_SOLDIER_DECK", r => HiredSoldier(r.Account));
		}

		JsonArray Friends(List<long> lordIdxs, Account viewer = null)
		{
			return List(lordIdxs, idx => LordFriend(Accounts.ByIdx(idx), viewer));
		}

		/// <summary>
		/// The client's LordFriend; the entry's list_idx is the friend's lord index. For a friend
		/// of the viewer, whether the viewer sent it friendship points today.
		/// </summary>
		JsonNode LordFriend(Account friend, Account viewer = null)
		{
			Creature hired = friend.Creatures.Find(c => c.Idx == friend.HiredSoldier) ?? friend.Creatures.FirstOrDefault();
			return new JsonObject
			{
				["list_idx"] = friend.LordIdx,
				["friend_idx"] = friend.LordIdx,
				["friend_nick"] = friend.NickName,
				["lord_level"] = friend.Level,
				["line"] = friend.Line,
				["last_play_date"] = friend.LastPlayDate,
				["hired_soldier"] = hired != null ? CreatureInfo(hired) : null,
				["is_send_point"] = viewer != null && PointsSentToday(viewer).Contains(friend.LordIdx),
			};
		}

		JsonObject SearchFriend(Request request)
		{
			Account found = Accounts.ByNick(request.Str("look_for_nick"));
			if (found == null)
				return Error(ErrorCode.NOT_FOUND_NICK_NAME);
			return new JsonObject { ["friend_lists"] = new JsonArray(LordFriend(found)) };
		}

		JsonObject AddFriend(Request request)
		{
			Account me = request.Account;
			Account other = Accounts.ByIdx(request.Long("req_lord_idx"));
			if (other == null)
				return Error(ErrorCode.FRIEND_NOT_FOUND);
			if (other == me)
				return Error(ErrorCode.FRIEND_CANT_ADD_ME);
			if (me.Friends.Contains(other.LordIdx))
				return Error(ErrorCode.FRIEND_ALREADY_HAS);
			if (other.FriendRequests.Contains(me.LordIdx))
				return Error(ErrorCode.FRIEND_ALREADY_ADD_REQ);
			if (me.Friends.Count >= FriendMax)
				return Error(ErrorCode.FRIEND_OVER_COUNT);
			other.FriendRequests.Add(me.LordIdx);
			return new JsonObject();
		}

		/// <summary>
		/// Accepting makes both friends; refusing only drops the request.
		/// </summary>
		JsonObject AcceptFriend(Request request)
		{
			Account me = request.Account;
			long friendIdx = request.Long("friend_idx");
			if (!me.FriendRequests.Contains(friendIdx))
				return Error(ErrorCode.FRIEND_NOT_FOUND);
			Account other = Accounts.ByIdx(friendIdx);
			bool accept = request.Body["accept"] != null && (bool)request.Body["accept"];
			if (accept && (me.Friends.Count >= FriendMax || other.Friends.Count >= FriendMax))
				return Error(ErrorCode.FRIEND_OVER_COUNT);

			me.FriendRequests.Remove(friendIdx);
			if (!accept)
				return new JsonObject();
			me.Friends.Add(friendIdx);
			other.Friends.Add(me.LordIdx);
			return new JsonObject { ["friend_data"] = LordFriend(other) };
		}

		JsonObject RemoveFriend(Request request)
		{
			Account me = request.Account;
			long friendIdx = request.Long("req_lord_idx");
			if (!me.Friends.Remove(friendIdx))
				return Error(ErrorCode.FRIEND_NOT_FOUND);
			Accounts.ByIdx(friendIdx).Friends.Remove(me.LordIdx);
			return new JsonObject();
		}
	
		/// <summary>
		/// Another lord as its visitor sees it: its lord info, heroes, the gear they wear (by the
		/// wearer's code) and its attack teams.
		/// </summary>
		JsonObject VisitFriend(Request request)
		{
			Account other = Accounts.ByIdx(request.Long("req_lord_idx"));
			if (other == null)
				return Error(ErrorCode.NOT_FOUND_LORD);
			JsonArray equipments = new JsonArray();
			foreach (Equipment equipment in other.Equipments)
			{
				Creature wearer = other.Creatures.Find(c => c.Idx == equipment.CreatureIdx);
				if (wearer == null)
					continue;
				JsonObject info = (JsonObject)EquipmentInfo(equipment);
				info["crs_code"] = wearer.Code;
				equipments.Add(info);
			}
			return new JsonObject
			{
				["f_lord_info"] = LordInfo(other),
				["creatures"] = List(other.Creatures, CreatureInfo),
				["equipments"] = equipments,
				["attack_teams"] = List(other.AttackTeams, idx => (JsonNode)idx.ToString()),
			};
		}

		JsonObject HiredSoldier(Account account)
		{
			return new JsonObject { ["hired_soldier_idx"] = account.HiredSoldier, ["hired_soldier_deck"] = HiredDeck(account, account.HiredSoldier) };
		}

		/// <summary>
		/// Lends the creature crs_idx to friends (-1 lends none); without one (0) the mercenary
		/// stays and its saved gear is taken again.
		/// </summary>
		JsonObject SetHiredSoldier(Request request)
		{
			long creatureIdx = request.Long("crs_idx");
			if (creatureIdx > 0 && request.Account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (creatureIdx != 0)
				request.Account.HiredSoldier = creatureIdx > 0 ? creatureIdx : -1;
			return HiredSoldier(request.Account);
		}
	}
}
