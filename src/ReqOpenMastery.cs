public class ReqOpenMastery
{
}
