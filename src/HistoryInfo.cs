public class HistoryInfo
{
}
