/*
 * Forwards buy and restore requests to PlatformStore and stores the pro unlock as a PlayerPrefs
 * flag.
 */
using UnityEngine;
using MATWP8;

public class Purchase : MonoBehaviour {
    public static void PurchaseProduct(string _purchasedProductID) { PlatformStore.BuyProduct(_purchasedProductID); }

    public static void RestorePurchase(string _purchasedProductID) { PlatformStore.RestoreProduct(_purchasedProductID); }

	// The purchase is kept in PlayerPrefs; false until one succeeded.
	public static bool HasProPurchased(){ return PlayerPrefs.GetInt("ProPurchased", 0) == 1;}
	/// <summary>
	/// Save writes the flag to disk now, not only at app exit.
	/// </summary>
	public static void ProHasBeenPurchased (){ PlayerPrefs.SetInt("ProPurchased", 1); PlayerPrefs.Save();}
}
