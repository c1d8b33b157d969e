public class ArenaDefenceTeam
{
}
