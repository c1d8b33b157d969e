// Plain stand-in of the TalkingData analytics SDK's payment reports: records them in the log, with no network (written from the game's calls).
using UnityEngine;

public static class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log(string.Format("TalkingData: charge request {0} {1} {2} {3} -> {4} ({5})", orderId, iapId, currencyAmount, currencyType, virtualCurrencyAmount, paymentType));
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingData: charge success " + orderId);
	}
}
