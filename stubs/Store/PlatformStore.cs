// Stand-in for the platform's in-app store, to which Purchase hands purchases and restores.
// Nothing is ever paid: the store answers each request at once as canceled, sending
// "PurchaseHasBeenCanceled" with the product id to the InAppPurchaseManager object, as a native
// store plug-in does.
using UnityEngine;

public static class PlatformStore
{
	// The object the game's MonoSingletonPersistent<InAppPurchaseManager> creates.
	private const string managerName = "InAppPurchaseManager";

	public static int purchaseRequests { get; private set; }
	public static int restoreRequests { get; private set; }

	// host: forget the requests
	public static void Reset()
	{
		purchaseRequests = 0;
		restoreRequests = 0;
	}

	public static void BuyProduct(string productId)
	{
		purchaseRequests++;
		Answer("purchase", productId);
	}

	public static void RestoreProduct(string productId)
	{
		restoreRequests++;
		Answer("restore", productId);
	}

	private static void Answer(string request, string productId)
	{
		Debug.Log("Store: " + request + " " + productId + " canceled");
		GameObject manager = GameObject.Find(managerName);
		if (manager != null)
			manager.SendMessage("PurchaseHasBeenCanceled", productId);
		else
			Debug.LogWarning("Store: no " + managerName + " to answer");
	}
}
