// Plain stand-in for the store's billing plug-in: nothing is paid here, so a purchase fails with its product id
// and a restore with nothing bought fails. The store answers on the next frame with a message to BillingAndroidManager.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class BillingAndroid
{
	// only a test's own call marks a product bought
	internal static HashSet<string> BoughtSet = new HashSet<string>();

	public static void purchaseProduct(string productId)
	{
		Debug.Log("Billing: purchase " + productId);
		answer(BoughtSet.Contains(productId) ? "purchaseSucceeded" : "purchaseFailed", productId);
	}

	public static void restoreTransactions()
	{
		Debug.Log("Billing: restore transactions");
		foreach (string productId in BoughtSet)
		{
			answer("purchaseSucceeded", productId);
		}
		if (BoughtSet.Count == 0)
		{
			answer("restoreTransactionsFailed", "nothing to restore");
		}
	}

	static void answer(string message, string value)
	{
		MonoBehaviour manager = (MonoBehaviour)Object.FindObjectOfType(typeof(BillingAndroidManager));
		manager.StartCoroutine(iAnswer(manager.gameObject, message, value));
	}

	static IEnumerator iAnswer(GameObject manager, string message, string value)
	{
		yield return null;
		Debug.Log("Billing: " + message + " " + value);
		manager.SendMessage(message, value);
	}
}
