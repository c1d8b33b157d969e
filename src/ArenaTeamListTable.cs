/// <summary>
/// One row of the arena team list that GET_ARENA_LIST sends; the client reads no field of it.
/// </summary>
public class ArenaTeamListTable
{
}
