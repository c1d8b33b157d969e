public class GuideDetailInfo
{
}
