/*
 * Data about one opposing lord chosen by matching: index, nickname, level, honour points and a
 * clear flag. It also holds lists of creatures, equipment, runes, costumes, mastery and soul gear.
 */
using System.Collections.Generic;

public class MatchingLordInfo
{
	public long opp_lord_idx;
	public string nick_name;
	public int level;
	public int honour_point;
	public bool is_clear;
	public List<CreatureInfo> creatures;
	public List<EquipmentInfo_forFriend> equipments;
	public List<RuneInfo_forFriend> runes;
	public List<CostumeInfo_forFriend> costumes;
	public List<CostumeInfo_forFriend> all_costumes;
	public List<MasteryInfo> lord_mastery;
	public List<SoulGearInfo> soulgears;
	public List<SoulGearInfo> all_soulgears;
	public string grade_code;
}
