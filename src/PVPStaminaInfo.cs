public class PVPStaminaInfo
{
}
