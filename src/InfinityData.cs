/// <summary>
/// The server's values for one infinity dungeon stage, matched to the local table by position: its
/// stage id (hex), map prefab and mission number.
/// </summary>
public class InfinityData
{
	public string stage_id;
	public string map_prefeb;
	public int mi_no;
}
