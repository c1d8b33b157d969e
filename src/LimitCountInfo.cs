public class LimitCountInfo
{
}
