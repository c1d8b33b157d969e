/// <summary>
/// A package's code, two numbers, two images and its shop codes.
/// </summary>
public class ShopPackageInfo
{
	public string package_code;
	public int main_num;
	public int sub_num;
	public string package_img;
	public int package_img_2nd;
	public string[] shop_code;
}
