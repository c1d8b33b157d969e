// Plain stand-in of the game's server: the dungeon and hero boards (read a page, like or report a post, register, delete one's own).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
	/// <summary>
	/// A post of a board; State is the client's BoardState number (0 shown, 1 deleted by its
	/// writer).
	/// </summary>
	public class BoardPost
	{
		public long Idx;
		public long LordIdx;
		public string NickName;
		public string Content;
		public int State;
		public HashSet<long> Likes = new HashSet<long>();
		public HashSet<long> Reports = new HashSet<long>();
	}

	public partial class Packets
	{
		const int BoardRepetition = -500, BoardEmptyContents = -502, BoardAlreadyLiked = -503, BoardCannotLikeOwn = -504,
			BoardCannotReportOwn = -505, BoardAlreadyReported = -506, BoardPageSize = 20, BoardBestCount = 3, DeletedBySelf = 1;

		/// <summary>
		/// Every board's posts (a dungeon's or a hero's code names the board), oldest first.
		/// </summary>
		public readonly Dictionary<string, List<BoardPost>> Boards = new Dictionary<string, List<BoardPost>>();

		void AddBoardHandlers()
		{
			Add("READ_DUNGEON_BOARD", ReadBoard);
			Add("LIKEIT_DUNGEON_BOARD", LikeBoardPost);
			Add("REGISTER_DUNGEON_BOARD", RegisterBoardPost);
			Add("DEL_DUNGEON_BOARD", DeleteBoardPost);
		}

		List<BoardPost> BoardOf(Request request)
		{
			string code = request.Str("dg_code") ?? string.Empty;
			List<BoardPost> posts;
			if (!Boards.TryGetValue(code, out posts))
			{
				posts = new List<BoardPost>();
				Boards[code] = posts;
			}
			return posts;
		}

		static JsonNode BoardContents(BoardPost post)
		{
			return new JsonObject
			{
				["idx"] = post.Idx,
				["lord_idx"] = post.LordIdx,
				["nick_name"] = post.NickName,
				["content"] = post.Content,
				["like"] = post.Likes.Count,
				["state"] = post.State,
			};
		}

		/// <summary>
		/// The newest BoardPageSize shown posts, older than board_idx when it names one.
		/// </summary>
		static JsonArray BoardPage(List<BoardPost> posts, long before)
		{
			IEnumerable<BoardPost> page = posts.Where(p => p.State != DeletedBySelf && (before <= 0 || p.Idx < before)).Reverse().Take(BoardPageSize);
			return List(page, BoardContents);
		}

		/// <summary>
		/// A page of the board; the first page comes with the best posts (the most liked ones).
		/// </summary>
		JsonObject ReadBoard(Request request)
		{
			List<BoardPost> posts = BoardOf(request);
			long before = request.Long("board_idx");
			JsonObject answer = new JsonObject { ["board_list"] = BoardPage(posts, before) };
			if (before <= 0)
			{
				IEnumerable<BoardPost> best = posts.Where(p => p.State != DeletedBySelf && p.Likes.Count > 0).OrderByDescending(p => p.Likes.Count).Take(BoardBestCount);
				answer["top_list"] = List(best, BoardContents);
			}
			return answer;
		}

		/// <summary>
		/// A like (like 0) or a report (the other BoardLike numbers) of another lord's post, once
		/// each per lord; the answer holds the post.
		/// </summary>
		JsonObject LikeBoardPost(Request request)
		{
			long me = request.Account.LordIdx;
			BoardPost post = BoardOf(request).Find(p => p.Idx == request.Long("board_idx") && p.State != DeletedBySelf);
			if (post == null)
				return Error(ErrorCode.INVALID_PACKET);
			bool like = request.Long("like") == 0;
			if (post.LordIdx == me)
				return Error(like ? BoardCannotLikeOwn : BoardCannotReportOwn);
			if (!(like ? post.Likes : post.Reports).Add(me))
				return Error(like ? BoardAlreadyLiked : BoardAlreadyReported);
			return new JsonObject { ["board_list"] = new JsonArray(BoardContents(post)) };
		}

		/// <summary>
		/// Adds the lord's post; an error for an empty one or the lord's last post again. The
		/// answer is the board's first page.
		/// </summary>
		JsonObject RegisterBoardPost(Request request)
		{
			Account account = request.Account;
			List<BoardPost> posts = BoardOf(request);
			string content = request.Str("content") ?? string.Empty;
			if (content.Trim().Length == 0)
				return Error(BoardEmptyContents);
			BoardPost last = posts.LastOrDefault(p => p.LordIdx == account.LordIdx);
			if (last != null && last.Content == content)
				return Error(BoardRepetition);
			posts.Add(new BoardPost { Idx = Accounts.NextIdx(), LordIdx = account.LordIdx, NickName = account.NickName, Content = content });
			return new JsonObject { ["board_list"] = BoardPage(posts, 0) };
		}

		/// <summary>
		/// The writer deletes its post; the answer is the board's first page.
		/// </summary>
		JsonObject DeleteBoardPost(Request request)
		{
			List<BoardPost> posts = BoardOf(request);
			BoardPost post = posts.Find(p => p.Idx == request.Long("board_idx") && p.State != DeletedBySelf);
			if (post == null || post.LordIdx != request.Account.LordIdx)
				return Error(ErrorCode.INVALID_PACKET);
			post.State = DeletedBySelf;
			return new JsonObject { ["board_list"] = BoardPage(posts, 0) };
		}
	}
}
