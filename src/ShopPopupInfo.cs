public class ShopPopupInfo
{
}
