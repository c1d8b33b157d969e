/// <summary>
/// One row of the arena rule data (nightmare and skill effects) that GET_ARENA_LIST sends; the
/// client reads no field of it.
/// </summary>
public class ArenaRuleDataTable
{
}
