/*
 * Plain data for a first-clear reward: an is_first_clear flag, currency and lord experience
 * amounts, and lists of rewarded creatures, equipment, runes, monsters, items, gachas, costumes
 * and genes.
 */
using System.Collections.Generic;

public class FirstClearReward_forResult
{
	public bool is_first_clear;
	public int reward_gold;
	public int reward_jewelry;
	public int reward_manastone;
	public int reward_lord_exp;
	public int recruit_type;
	public List<CreatureInfo> reward_creature;
	public List<EquipmentInfo> reward_equipment;
	public List<RuneInfo> reward_rune;
	public List<MonsterInfo> reward_monster;
	public List<ItemInfo> reward_item;
	public List<string> reward_gacha;
	public List<string> reward_gacha_set;
	public List<CostumeInfo> reward_costume;
	public List<string> reward_equip_selector;
	public List<GeneInfo> reward_gene;
}
