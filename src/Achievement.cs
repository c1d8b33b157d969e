public class Achievement
{
}
