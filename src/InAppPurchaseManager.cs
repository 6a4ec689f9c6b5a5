/*
 * Wraps the static Purchase helpers in a persistent singleton. PurchaseProduct and RestorePurchase
 * set purchaseStarted and forward the product ID. Each of the three string-taking result methods
 * raises its matching event, if a listener is attached, and then clears the flag.
 */
using UnityEngine;
using System;

public class InAppPurchaseManager : MonoSingletonPersistent<InAppPurchaseManager> {
	public Action<string> OnPurchaseSuccessfull;
	public Action<string> OnPurchaseRestored;
	public Action<string> OnPurchaseCanceled;

	public bool purchaseStarted{ get; private set;}

	protected override void Awake(){ 
		base.Awake (); 
	}

	public void PurchaseProduct(string _productID){
		// Only null is rejected, so an empty ID is still forwarded to the store.
		if (_productID == null) {
			Debug.Log ("Error, invalid product id! ::InAppPurchaseManager");
			return;
		}

		// Stays true until one of the three callbacks below clears it; the store answers through
		// them with SendMessage on this object.
		purchaseStarted = true;
		Purchase.PurchaseProduct (_productID);
	}

	public void RestorePurchase(string _productID){
		if (_productID == null) {
			Debug.Log ("Error, invalid product id! ::InAppPurchaseManager");
			return;
		}

		purchaseStarted = true;
		Purchase.RestorePurchase (_productID);
	}

	public bool HasProPurchased(){return Purchase.HasProPurchased();}
	public void SetProPurchased(){Purchase.ProHasBeenPurchased ();}

	public void ProHasBeenPurchased(string _msg){
		if (OnPurchaseSuccessfull != null)
			OnPurchaseSuccessfull (_msg);

		// The flag is cleared after listeners run, so a handler still reads purchaseStarted as
		// true.
		purchaseStarted = false;
	}

	public void PurchaseHasBeenRestored(string _msg){
		if (OnPurchaseRestored != null)
			OnPurchaseRestored (_msg);
		
		purchaseStarted = false;
	}

	public void PurchaseHasBeenCanceled(string _msg){
		if (OnPurchaseCanceled != null)
			OnPurchaseCanceled (_msg);

		purchaseStarted = false;
	}
}
