public class LimitBreakCost
{
}
