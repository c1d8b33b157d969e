/*
 * Plain data for one creature: its index, code, level, experience, grade, mastery, four skill
 * levels and potentials.
 */
using System.Collections.Generic;

public class CreatureInfo
{
	public long crs_idx;
	public string crs_code;
	public byte crs_level;
	public int experience;
	public byte grade;
	public int passive_level;
	public float mastery;
	public int skill_level_01;
	public int skill_level_02;
	public int skill_level_03;
	public int skill_level_04;
	public List<PotentialInfo> potentials;
}
