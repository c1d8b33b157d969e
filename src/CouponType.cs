/// <summary>
/// Coupon kinds start at 1: Common_Coupon 1, Keyword_Coupon 2.
/// </summary>
public enum CouponType
{
	Common_Coupon = 1,
	Keyword_Coupon
}
