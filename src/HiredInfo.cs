using System.Collections.Generic;

public class HiredInfo
{
	public string costume_code;
	public List<string> soulgear_codes;
	public long crs_idx;
	public string crs_code;
	public byte crs_level;
	public int experience;
	public byte grade;
	public float mastery;
	public int skill_level_01;
	public int skill_level_02;
	public int skill_level_03;
	public int skill_level_04;
	public int passive_level;
	public List<PotentialInfo> potentials;
}
