// Plain stand-in of the game's server: equipment worn by the heroes (put on, taken off (a bound
// piece for its take-off price), swapped), its grade ups, transcending, options, smelting,
// disassembly, diverting and the equipment book.
using System;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace GameServer
{
	public partial class Packets
	{
		/// <summary>
		/// This server keeps no equipment tables; what they would give is these plain settings. A
		/// grade up costs EnchantGold times the count it reaches and succeeds EnchantChance in 100,
		/// up to EnchantMax and the counts transcending opened; a piece at its highest count
		/// transcends (opens one count more) for TranscendGold, up to TranscendMax. Smelting a piece
		/// at its highest count takes SmeltCount of the metal MetalCode and SmeltGold and makes it the
		/// equipment its code names in SmeltCodes (filled by a test, as SellPrices; a host run leaves it empty);
		/// disassembly gives DisassembleGold, one metal and one convert stone (ConvertCode) a piece.
		/// MetalMixCount metals make one of the next (code + 1). An option change costs one
		/// OptionChangeItem and draws from OptionCodes.
		/// </summary>
		const int EnchantMax = 10;
		const int TranscendMax = 12;
		const int EnchantGold = 1000;
		public int EnchantChance = 80;
		const int TranscendGold = 5000;
		const string MetalCode = "B";
		const int SmeltCount = 3;
		const int SmeltGold = 2000;
		public readonly Dictionary<string, string> SmeltCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
		const string ConvertCode = "1F";
		const int DisassembleGold = 500;
		const int MetalMixCount = 3;
		const string OptionChangeItem = "20";
		static readonly string[] OptionCodes = { "1", "2", "3", "4", "5", "6" };
		readonly Random enchantDraws = new Random(1);

		const int ERROR_NOT_FOUND_EQUIP = -32;
		const int ERROR_SAME_EQUIPMENT = -49;

		/// <summary>
		/// The slot the account keeps the piece in (Equipment.Slot, as the client's EquipTable places
		/// its code).
		/// </summary>
		const int EquipmentSlotCount = 15;

		static int SlotOf(Equipment equipment)
		{
			return equipment.Slot;
		}
		const int ERROR_ALREADY_MAX_ENCHANT = -59;
		const int ERROR_EQUIPMENT_ALREADY_EQUIP = -72;
		const int ERROR_NOT_MAX_ENCHANT = -76;
		const int ERROR_HAS_NOT_OPTION = -78;
		const int ERROR_EQUIPMENT_HAS_LOCK = -79;
		const int ERROR_EQUIPMENT_TRANSCEND_OVER_MAX = -80;

		void AddEquipmentHandlers()
		{
			Add("SET_EQUIPMENT", SetEquipment);
			Add("SET_EQUIPMENT_LIST", SetEquipmentList);
			Add("EQUIPMENT_UNDRESS", EquipmentUndress);
			Add("EQUIPMENT_SWAP", EquipmentSwap);
			Add("GRADEUP_EQUIPMENT", r => GradeUpEquipment(r, false));
			Add("EQUIPMENT_AUTO_GRADEUP", r => GradeUpEquipment(r, true));
			Add("TRANSCEND_EQUIPMENT", TranscendEquipment);
			Add("EQUIPMENT_OPTION_CHANGE", EquipmentOptionChange);
			Add("SMELT_EQUIPMENT", SmeltEquipment);
			Add("METAL_PROCCESS", MetalProcess);
			Add("EQUIPMENT_DISASSEMBLE", EquipmentDisassemble);
			Add("EQUIPMENT_DIVERT", EquipmentDivert);
			Add("GET_EQUIP_BOOK", GetEquipBook);
			// No recommendations are kept here (the client reads none of the answer): nothing new.
			Add("GET_RECOMMEND_EQUIPMENTS", r => new JsonObject { ["is_update"] = false, ["system_recommend_equipments"] = new JsonArray(), ["local_time"] = DateTime.SpecifyKind(DateTime.UtcNow.AddMinutes(r.Account.ZoneOffset), DateTimeKind.Unspecified) });
		}

		/// <summary>
		/// The piece (equip_idx) goes onto the hero crs_idx, from whoever wore it, and the hero's piece
		/// in its slot comes off; crs_idx -1 takes it off. A paid take-off of a bound piece (use_jewelry)
		/// costs the take-off price row shop_code as SHOP_BUY charges a product, and counts on the piece
		/// (its belong_count).
		/// </summary>
		JsonObject SetEquipment(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("equip_idx"));
			if (equipment == null)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			long creatureIdx = request.Long("crs_idx");
			if (creatureIdx >= 0 && account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			if (request.Bool("use_jewelry"))
			{
				JsonObject price = ShopProduct(request.Str("shop_code"));
				if (price == null)
					return Error(SHOP_NOT_FOUND_CODE);
				JsonObject refusal = Charge(account, price, 1);
				if (refusal != null)
					return refusal;
				++equipment.BelongCount;
			}

			List<Equipment> pieces = account.Equipments.FindAll(e => creatureIdx >= 0 && e != equipment && e.CreatureIdx == creatureIdx && SlotOf(e) == SlotOf(equipment));
			pieces.Add(equipment);
			return Worn(account, pieces, e => e == equipment ? creatureIdx < 0 ? -1 : creatureIdx : -1);
		}

		/// <summary>
		/// Puts the piece on the hero "to" (-1: off) and lists the move as the client applies it: a
		/// worn piece first comes off (crs_idx -1), then goes on.
		/// </summary>
		static void Move(JsonArray equips, Equipment piece, long to)
		{
			if (piece.CreatureIdx >= 0)
				equips.Add(new JsonObject { ["equip_idx"] = piece.Idx, ["crs_idx"] = -1 });
			piece.CreatureIdx = to;
			if (to >= 0)
				equips.Add(new JsonObject { ["equip_idx"] = piece.Idx, ["crs_idx"] = to });
		}

		/// <summary>
		/// The answer of the wear CMDs: the pieces moved to their new wearers (-1: off).
		/// </summary>
		static JsonObject Worn(Account account, List<Equipment> pieces, Func<Equipment, long> to)
		{
			JsonArray equips = new JsonArray();
			foreach (Equipment piece in pieces)
				Move(equips, piece, to(piece));
			return new JsonObject { ["lord_info"] = LordInfo(account), ["equips"] = equips };
		}

		/// <summary>
		/// Every piece of equip_idx_list (each of another slot) goes onto the hero crs_idx, whose
		/// pieces in those slots come off.
		/// </summary>
		JsonObject SetEquipmentList(Request request)
		{
			Account account = request.Account;
			long creatureIdx = request.Long("crs_idx");
			List<long> idxs = request.Longs("equip_idx_list");
			List<Equipment> pieces = account.Equipments.FindAll(e => idxs.Contains(e.Idx));
			if (pieces.Count != idxs.Count)
				return Error(ErrorCode.NOT_FOUND_ITEM);
			if (account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			List<int> slots = pieces.ConvertAll(SlotOf);
			if (new HashSet<int>(slots).Count != slots.Count)
				return Error(ERROR_SAME_EQUIPMENT);
			List<Equipment> off = account.Equipments.FindAll(e => e.CreatureIdx == creatureIdx && !pieces.Contains(e) && slots.Contains(SlotOf(e)));
			off.AddRange(pieces);
			return Worn(account, off, e => pieces.Contains(e) ? creatureIdx : -1);
		}

		/// <summary>
		/// Takes off the pieces the hero wears in the slots of the grades of grade_list.
		/// </summary>
		JsonObject EquipmentUndress(Request request)
		{
			Account account = request.Account;
			long creatureIdx = request.Long("crs_idx");
			if (account.Creatures.Find(c => c.Idx == creatureIdx) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			List<long> grades = request.Longs("grade_list");
			return Worn(account, account.Equipments.FindAll(e => e.CreatureIdx == creatureIdx && grades.Contains(SlotOf(e) / 3 + 1)), e => -1);
		}

		/// <summary>
		/// The two heroes (crs_idx_01, crs_idx_02) trade their pieces of the grades of grade_list.
		/// </summary>
		JsonObject EquipmentSwap(Request request)
		{
			Account account = request.Account;
			long first = request.Long("crs_idx_01"), second = request.Long("crs_idx_02");
			if (first == second || account.Creatures.Find(c => c.Idx == first) == null || account.Creatures.Find(c => c.Idx == second) == null)
				return Error(ErrorCode.NOT_FOUND_CREATURE_IDX);
			List<long> grades = request.Longs("grade_list");
			return Worn(account, account.Equipments.FindAll(e => (e.CreatureIdx == first || e.CreatureIdx == second) && grades.Contains(SlotOf(e) / 3 + 1)), e => e.CreatureIdx == first ? second : first);
		}

		/// <summary>
		/// Grades the piece base_idx up, one count a time, until it reaches the count asked
		/// (auto: set_enchant_cnt; else one count more), a grade up fails or the gold runs out.
		/// </summary>
		JsonObject GradeUpEquipment(Request request, bool auto)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("base_idx"));
			if (equipment == null)
				return Error(ERROR_NOT_FOUND_EQUIP);
			int max = EnchantMax + equipment.Transcend;
			if (equipment.Enchant >= max)
				return Error(ERROR_ALREADY_MAX_ENCHANT);
			int target = auto ? Math.Min((int)request.Long("set_enchant_cnt"), max) : equipment.Enchant + 1;
			if (account.Gold < EnchantGold * (equipment.Enchant + 1))
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			bool success = true;
			while (success && equipment.Enchant < target && account.Gold >= EnchantGold * (equipment.Enchant + 1))
			{
				account.Gold -= EnchantGold * (equipment.Enchant + 1);
				success = enchantDraws.Next(100) < EnchantChance;
				if (success)
					equipment.Enchant++;
			}
			return new JsonObject { ["left_gold"] = account.Gold, ["left_cash_gold"] = 0, ["is_success"] = success, ["equipment"] = EquipmentInfo(equipment) };
		}

		/// <summary>
		/// A piece at its highest count opens one count more, for gold and a material: another
		/// piece (material_type 0, stuff_idx, used up) or one item (item_code).
		/// </summary>
		JsonObject TranscendEquipment(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("base_idx"));
			bool byPiece = request.Long("material_type") == 0;
			Equipment stuff = account.Equipments.Find(e => e.Idx == request.Long("stuff_idx") && e != equipment);
			Item item = account.Items.Find(i => i.Code == request.Str("item_code") && i.Count > 0);
			if (equipment == null || (byPiece && stuff == null))
				return Error(ERROR_NOT_FOUND_EQUIP);
			if (!byPiece && item == null)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			int max = EnchantMax + equipment.Transcend;
			if (equipment.Enchant < max)
				return Error(ERROR_NOT_MAX_ENCHANT);
			if (max >= TranscendMax)
				return Error(ERROR_EQUIPMENT_TRANSCEND_OVER_MAX);
			if (byPiece && (stuff.CreatureIdx >= 0 || stuff.Locked))
				return Error(stuff.Locked ? ERROR_EQUIPMENT_HAS_LOCK : ERROR_EQUIPMENT_ALREADY_EQUIP);
			if (account.Gold < TranscendGold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			account.Gold -= TranscendGold;
			if (byPiece)
				account.Equipments.Remove(stuff);
			else
				item.Count--;
			equipment.Transcend++;
			return new JsonObject
			{
				["equipment"] = EquipmentInfo(equipment),
				["material_type"] = byPiece ? 0 : 1,
				["stuff_idx"] = byPiece ? stuff.Idx : -1,
				["item_used"] = byPiece ? null : ItemInfo(item),
				["beforeEnchant_cnt"] = max,
				["left_gold"] = account.Gold,
				["left_cash_gold"] = 0,
			};
		}

		/// <summary>
		/// The piece's options but those of lock_list (their positions) are drawn anew, for one
		/// OptionChangeItem.
		/// </summary>
		JsonObject EquipmentOptionChange(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("base_idx"));
			if (equipment == null)
				return Error(ERROR_NOT_FOUND_EQUIP);
			if (equipment.Options.Count == 0)
				return Error(ERROR_HAS_NOT_OPTION);
			Item item = account.Items.Find(i => i.Code == OptionChangeItem && i.Count > 0);
			if (item == null)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);

			item.Count--;
			List<long> locked = request.Longs("lock_list");
			for (int i = 0; i < equipment.Options.Count; i++)
			{
				if (!locked.Contains(i))
					equipment.Options[i] = OptionCodes[enchantDraws.Next(OptionCodes.Length)];
			}
			return new JsonObject { ["equipment"] = EquipmentInfo(equipment), ["used_item"] = ItemInfo(item) };
		}

		/// <summary>
		/// A piece neither worn nor locked, or an unknown one (the error).
		/// </summary>
		static int Spare(Equipment equipment)
		{
			if (equipment == null)
				return ERROR_NOT_FOUND_EQUIP;
			if (equipment.Locked)
				return ERROR_EQUIPMENT_HAS_LOCK;
			return equipment.CreatureIdx >= 0 ? ERROR_EQUIPMENT_ALREADY_EQUIP : ErrorCode.OK;
		}

		/// <summary>
		/// The piece base_idx, at its highest count, is smelted into the equipment SmeltCodes names
		/// for its code, for SmeltCount metals (MetalCode) and SmeltGold; the new code is written in
		/// the book.
		/// </summary>
		JsonObject SmeltEquipment(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("base_idx"));
			if (equipment == null || !SmeltCodes.ContainsKey(equipment.Code))
				return Error(ERROR_NOT_FOUND_EQUIP);
			if (equipment.Enchant < EnchantMax + equipment.Transcend)
				return Error(ERROR_NOT_MAX_ENCHANT);
			Item metal = account.Items.Find(i => i.Code == MetalCode);
			if (metal == null || metal.Count < SmeltCount)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);
			if (account.Gold < SmeltGold)
				return Error(ErrorCode.NOT_ENOUGH_GOLD);

			metal.Count -= SmeltCount;
			account.Gold -= SmeltGold;
			equipment.Code = SmeltCodes[equipment.Code];
			return new JsonObject
			{
				["lord_info"] = LordInfo(account),
				["equipment"] = EquipmentInfo(equipment),
				["metal_info"] = ItemInfo(metal),
				["equip_books"] = Book(account, equipment.Code),
			};
		}

		/// <summary>
		/// Mixes count metals of the next kind (code + 1) from MetalMixCount of metal_code each, or
		/// (is_decomposition) breaks count of metal_code into MetalMixCount of the kind before.
		/// </summary>
		JsonObject MetalProcess(Request request)
		{
			Account account = request.Account;
			int count = (int)request.Long("count");
			bool breaking = request.Bool("is_decomposition");
			int used = breaking ? count : count * MetalMixCount;
			Item metal = account.Items.Find(i => i.Code == request.Str("metal_code"));
			if (count <= 0 || metal == null || metal.Count < used)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);

			int code = Convert.ToInt32(metal.Code, 16);
			metal.Count -= used;
			Item made = AddItem(account, (breaking ? code - 1 : code + 1).ToString("X"), breaking ? count * MetalMixCount : count);
			return new JsonObject { ["lord_info"] = LordInfo(account), ["metal_info"] = new JsonArray(ItemInfo(metal), ItemInfo(made)) };
		}

		/// <summary>
		/// Each piece of equip_list (none worn or locked) is broken into DisassembleGold, a metal
		/// and a convert stone.
		/// </summary>
		JsonObject EquipmentDisassemble(Request request)
		{
			Account account = request.Account;
			List<long> idxs = request.Longs("equip_list");
			List<Equipment> pieces = account.Equipments.FindAll(e => idxs.Contains(e.Idx));
			if (idxs.Count == 0 || pieces.Count != idxs.Count)
				return Error(ERROR_NOT_FOUND_EQUIP);
			foreach (Equipment piece in pieces)
			{
				if (Spare(piece) != ErrorCode.OK)
					return Error(Spare(piece));
			}

			JsonArray rewards = new JsonArray();
			foreach (Equipment piece in pieces)
			{
				account.Equipments.Remove(piece);
				account.Gold += DisassembleGold;
				AddItem(account, MetalCode, 1);
				AddItem(account, ConvertCode, 1);
				rewards.Add(new JsonObject
				{
					["equip_idx"] = piece.Idx,
					["reward_gold"] = DisassembleGold,
					["reward_smelt_item"] = new JsonObject { ["item_code"] = MetalCode, ["item_count"] = 1 },
					["reward_convert_item"] = new JsonObject { ["item_code"] = ConvertCode, ["item_count"] = 1 },
				});
			}
			JsonObject items = new JsonObject();
			foreach (Item item in account.Items.FindAll(i => i.Code == MetalCode || i.Code == ConvertCode))
				items[item.Code] = ItemInfo(item);
			return new JsonObject { ["lord_info"] = LordInfo(account), ["disassembles"] = rewards, ["items"] = items };
		}

		/// <summary>
		/// The piece base_idx becomes the equipment divert_equip_code, for one item use_item_code
		/// ("-1": none); the new code is written in the book.
		/// </summary>
		JsonObject EquipmentDivert(Request request)
		{
			Account account = request.Account;
			Equipment equipment = account.Equipments.Find(e => e.Idx == request.Long("base_idx"));
			if (equipment == null)
				return Error(ERROR_NOT_FOUND_EQUIP);
			string itemCode = request.Str("use_item_code");
			Item item = account.Items.Find(i => i.Code == itemCode && i.Count > 0);
			if (itemCode != "-1" && item == null)
				return Error(ErrorCode.NOT_ENOUGH_ITEM_COUNT);

			if (item != null)
				item.Count--;
			equipment.Code = request.Str("divert_equip_code");
			return new JsonObject
			{
				["item_used"] = item == null ? null : ItemInfo(item),
				["equip_divert"] = EquipmentInfo(equipment),
				["equip_books"] = Book(account, equipment.Code),
			};
		}

		/// <summary>
		/// Writes the code in the account's equipment book (rows "equip_books"); the new row, or
		/// none when it was there.
		/// </summary>
		JsonArray Book(Account account, string code)
		{
			JsonArray books = account.RowsOf("equip_books");
			if (FindRow(books, b => (string)b["equip_code"] == code) != null)
				return new JsonArray();
			JsonObject book = new JsonObject { ["equip_code"] = code, ["book_idx"] = Accounts.NextIdx() };
			books.Add(book);
			return new JsonArray(book.DeepClone());
		}

		/// <summary>
		/// The book rows past the client's last (last_book_idx), or all of them when the client
		/// holds another count than the rows before it.
		/// </summary>
		JsonObject GetEquipBook(Request request)
		{
			long last = request.Long("last_book_idx");
			JsonArray books = request.Account.RowsOf("equip_books");
			int before = 0;
			foreach (JsonNode book in books)
			{
				if ((long)book["book_idx"] <= last)
					before++;
			}
			bool all = before != request.Long("equip_book_length");
			JsonArray answer = new JsonArray();
			foreach (JsonNode book in books)
			{
				if (all || (long)book["book_idx"] > last)
					answer.Add(book.DeepClone());
			}
			return new JsonObject { ["equip_books"] = answer };
		}
	}
}
