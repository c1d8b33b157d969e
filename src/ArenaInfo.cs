public class ArenaInfo
{
}
