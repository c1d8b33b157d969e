public class ShopInfo
{
}
