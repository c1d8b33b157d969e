/// <summary>
/// One row of the arena rule schedule that GET_ARENA_LIST sends; the client reads no field of it.
/// </summary>
public class ArenaRuleScheduleTable
{
}
