// Stand-in for the Google Play in-app billing plug-in (IABAndroid, IABAndroidManager, IABAndroidEventListener).
// The store answers on the next frame (the manager's Update) and never takes payment: billing is supported,
// restoring finds nothing, and every purchase request comes back cancelled. The listener hands each answer on
// to the object it sits on (appBillingSupported, appPurchaseSuccess, appPurchaseCancelled, appPurchaseFailed,
// appPurchaseRefunded, appTransactionsRestored, appTransactionsRestoreFailed). A host (a test) plays the store
// by calling the manager's static methods, e.g. IABAndroidManager.purchaseSucceeded(id): nothing else does.
using System;
using System.Collections.Generic;
using UnityEngine;

public class IABAndroid
{
	/// <summary>
	/// The key is ignored in this stub; the real plug-in hands it to Google Play to check purchase
	/// signatures.
	/// </summary>
	public static void init(string publicKey)
	{
		IABAndroidManager.Answer(delegate { IABAndroidManager.billingSupported(true); });
	}

	public static void restoreTransactions()
	{
		IABAndroidManager.Answer(delegate { IABAndroidManager.transactionsRestored(); });
	}

	public static void purchaseProduct(string productId)
	{
		IABAndroidManager.Answer(delegate { IABAndroidManager.purchaseCancelled(productId); });
	}
}

public class IABAndroidManager : MonoBehaviour
{
	public static event Action<bool> billingSupportedEvent;
	public static event Action<string> purchaseSucceededEvent;
	public static event Action<string> purchaseCancelledEvent;
	public static event Action<string> purchaseFailedEvent;
	public static event Action<string> purchaseRefundedEvent;
	public static event Action transactionsRestoredEvent;
	public static event Action<string> transactionRestoreFailedEvent;

	static List<Action> answers = new List<Action>();

	internal static void Answer(Action answer)
	{
		answers.Add(answer);
	}

	public void Update()
	{
		List<Action> now = answers;
		answers = new List<Action>();
		foreach (Action answer in now)
			answer();
	}

	public static void billingSupported(bool isSupported)
	{
		if (billingSupportedEvent != null) billingSupportedEvent(isSupported);
	}

	public static void purchaseSucceeded(string productId)
	{
		if (purchaseSucceededEvent != null) purchaseSucceededEvent(productId);
	}

	public static void purchaseCancelled(string productId)
	{
		if (purchaseCancelledEvent != null) purchaseCancelledEvent(productId);
	}

	public static void purchaseFailed(string productId)
	{
		if (purchaseFailedEvent != null) purchaseFailedEvent(productId);
	}

	public static void purchaseRefunded(string productId)
	{
		if (purchaseRefundedEvent != null) purchaseRefundedEvent(productId);
	}

	public static void transactionsRestored()
	{
		if (transactionsRestoredEvent != null) transactionsRestoredEvent();
	}

	public static void transactionRestoreFailed(string error)
	{
		if (transactionRestoreFailedEvent != null) transactionRestoreFailedEvent(error);
	}
}

public class IABAndroidEventListener : MonoBehaviour
{
	public void OnEnable()
	{
		IABAndroidManager.billingSupportedEvent += billingSupported;
		IABAndroidManager.purchaseSucceededEvent += purchaseSucceeded;
		IABAndroidManager.purchaseCancelledEvent += purchaseCancelled;
		IABAndroidManager.purchaseFailedEvent += purchaseFailed;
		IABAndroidManager.purchaseRefundedEvent += purchaseRefunded;
		IABAndroidManager.transactionsRestoredEvent += transactionsRestored;
		IABAndroidManager.transactionRestoreFailedEvent += transactionRestoreFailed;
	}

	public void OnDisable()
	{
		IABAndroidManager.billingSupportedEvent -= billingSupported;
		IABAndroidManager.purchaseSucceededEvent -= purchaseSucceeded;
		IABAndroidManager.purchaseCancelledEvent -= purchaseCancelled;
		IABAndroidManager.purchaseFailedEvent -= purchaseFailed;
		IABAndroidManager.purchaseRefundedEvent -= purchaseRefunded;
		IABAndroidManager.transactionsRestoredEvent -= transactionsRestored;
		IABAndroidManager.transactionRestoreFailedEvent -= transactionRestoreFailed;
	}

	void billingSupported(bool isSupported) { Hand("appBillingSupported", isSupported); }
	void purchaseSucceeded(string productId) { Hand("appPurchaseSuccess", productId); }
	void purchaseCancelled(string productId) { Hand("appPurchaseCancelled", productId); }
	void purchaseFailed(string productId) { Hand("appPurchaseFailed", productId); }
	void purchaseRefunded(string productId) { Hand("appPurchaseRefunded", productId); }
	void transactionsRestored() { Hand("appTransactionsRestored", null); }
	void transactionRestoreFailed(string error) { Hand("appTransactionsRestoreFailed", error); }

	void Hand(string message, object value)
	{
		gameObject.SendMessage(message, value, SendMessageOptions.DontRequireReceiver);
	}
}
