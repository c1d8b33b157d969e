public class DungeonServerReward
{
}
