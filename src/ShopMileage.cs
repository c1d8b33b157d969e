public class ShopMileage
{
}
