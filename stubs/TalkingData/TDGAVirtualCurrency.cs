// Stand-in for the TalkingData SDK's payment records (TDGAVirtualCurrency): a charge asked for and
// a charge paid; each call writes what it was told to the log.
using UnityEngine;

public class TDGAVirtualCurrency
{
	public static void OnChargeRequest(string orderId, string iapId, double currencyAmount, string currencyType, double virtualCurrencyAmount, string paymentType)
	{
		Debug.Log("TalkingData OnChargeRequest orderId=" + orderId + " iapId=" + iapId
			+ " currencyAmount=" + currencyAmount + " currencyType=" + currencyType
			+ " virtualCurrencyAmount=" + virtualCurrencyAmount + " paymentType=" + paymentType);
	}

	public static void OnChargeSuccess(string orderId)
	{
		Debug.Log("TalkingData OnChargeSuccess orderId=" + orderId);
	}
}
