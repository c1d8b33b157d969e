public class HonourInfo
{
}
