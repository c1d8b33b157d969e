public class ReadSubStoryInfo
{
}
