public class ExpeditionInfo
{
}
