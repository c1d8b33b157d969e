public class ShopRewardMileage
{
}
