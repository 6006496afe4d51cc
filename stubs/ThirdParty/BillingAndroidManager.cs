// Plain stand-in for the billing plug-in's manager: the store's messages are raised as events.
using System;
using UnityEngine;

public class BillingAndroidManager : MonoBehaviour
{
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> restoreTransactionsFailedEvent;

	public void purchaseSucceeded(string productId)
	{
		raise(purchaseSucceededEvent, productId);
	}

	public void purchaseFailed(string errorOrProductId)
	{
		raise(purchaseFailedEvent, errorOrProductId);
	}

	public void purchaseCancelled(string error)
	{
		raise(purchaseCancelledEvent, error);
	}

	public void restoreTransactionsFailed(string error)
	{
		raise(restoreTransactionsFailedEvent, error);
	}

	private void raise(Action<string> handler, string value)
	{
		if (handler != null)
		{
			handler(value);
		}
	}
}
