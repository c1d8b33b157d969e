public class PVPResetMatchingInfo
{
}
