/*
 * Starts a store purchase or a restore through the UM_InAppPurchaseManager singleton. When the
 * store reports back, it runs the success or the failure list of EventDelegates. Each request
 * subscribes its handler just before the call, and the handler unsubscribes itself when the result
 * arrives.
 */
using System.Collections.Generic;

public class MnPurchase : Singleton<MnPurchase>
{
	public static bool isAmazon = false;

	public List<EventDelegate> onSuccess;
	public List<EventDelegate> onFail;
	public List<EventDelegate> onRestoreSuccess;
	public List<EventDelegate> onRestoreFail;

	//================================================== 
	// STORE
	//================================================== 
	public void PurchaseItem(string id)
	{
		// Subscribing before Purchase means a result raised during the call still reaches the
		// handler.
		SA_Singleton<UM_InAppPurchaseManager>.instance.OnPurchaseFinished += OnPurchaseFinished;
		SA_Singleton<UM_InAppPurchaseManager>.instance.Purchase(id);
	}
	//-------------------------------------------------- 
	public void RestorePuchases()
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.OnRestoreFinished += OnRestoreFinished;
		SA_Singleton<UM_InAppPurchaseManager>.instance.RestorePurchases();
	}
	//-------------------------------------------------- 
	private void OnPurchaseFinished(string id, bool success)
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.OnPurchaseFinished -= OnPurchaseFinished;
		EventDelegate.Execute(success ? onSuccess : onFail);
	}
	//-------------------------------------------------- 
	private void OnRestoreFinished(bool success)
	{
		SA_Singleton<UM_InAppPurchaseManager>.instance.OnRestoreFinished -= OnRestoreFinished;
		EventDelegate.Execute(success ? onRestoreSuccess : onRestoreFail);
	}
}
