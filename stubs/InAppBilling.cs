// Stand-in for the app store's billing service, which is not rebuilt. It answers unpaid by calling
// PurchaseFailEvent back on the buyer; only a test's own call to AnswerPaidInTests makes it answer paid.
using UnityEngine;

public static class InAppBilling
{
	internal static bool paid;

	public static void AnswerPaidInTests() { paid = true; }

	public static void Purchase(string productId, MonoBehaviour buyer)
	{
		if (paid) buyer.gameObject.SendMessage("PurchaseSuccessful", productId);
		else buyer.gameObject.SendMessage("PurchaseFailEvent");
	}
}
