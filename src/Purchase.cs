using UnityEngine;
using MATWP8;

public class Purchase : MonoBehaviour {
    public static void PurchaseProduct(string _purchasedProductID) { }

    public static void RestorePurchase(string _purchasedProductID) { }

	/// <summary>
	/// Always true here, so the upgrade counts as owned.
	/// </summary>
	public static bool HasProPurchased(){ return true;}
	public static void ProHasBeenPurchased (){}
}
