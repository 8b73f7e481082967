/*
 * Buys a store product through MnPurchase. Enabling the button shows the store's localized price.
 * A click replaces MnPurchase's success and fail lists with this button's handlers and starts the
 * purchase. A success with a positive reward adds money and plays a 2.5-second count-up. A success
 * with no reward runs the button's onSuccess list instead.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PurchaseButton : MonoBehaviour 
{
	public string id;
	public int reward;
	public List<EventDelegate> okButton;
	public List<EventDelegate> onSuccess;
	
	public UILabel priceLabel;
	//--------------------------------------------------
	void OnEnable()
	{
		priceLabel.text = SA_Singleton<UM_InAppPurchaseManager>.Instance.GetProductById(id).LocalizedPrice;
	}
	//--------------------------------------------------
	public void OnClick()
	{
		Singleton<MnPopup>.ins.Show("waiting", null);
		//Set success and fail callbacks
		Singleton<MnPurchase>.ins.onSuccess.Clear();
		List<EventDelegate> list1 = new List<EventDelegate>();
		EventDelegate.Set(list1 , delegate() {OnSuccess();});
		Singleton<MnPurchase>.ins.onSuccess = list1;
		
		Singleton<MnPurchase>.ins.onFail.Clear();
		List<EventDelegate> list2 = new List<EventDelegate>();
		EventDelegate.Set(list2 , delegate() {OnFail();});
		Singleton<MnPurchase>.ins.onFail = list2;
		
		Singleton<MnPurchase>.ins.PurchaseItem(id);
	}
	//--------------------------------------------------
	public void OnSuccess()
	{
		if(reward > 0)
		{
			Singleton<MnPlayer>.ins.AddMoney(reward);
			List<EventDelegate> list3 = new List<EventDelegate>(); 
			EventDelegate.Set(list3 , delegate() {
				EventDelegate.Execute(okButton);
				// The OK action stops the coin sound too, in case it is pressed before the
				// count-up ends.
				Singleton<MnSound>.ins.coinLoop.Stop();
			});
			Singleton<MnPopup>.ins.Show("SUCCESS", list3);
			
			StartCoroutine(RewardCounter());
		}
		else
		{
			EventDelegate.Execute(onSuccess);
			List<EventDelegate> list3 = new List<EventDelegate>(); 
			EventDelegate.Set(list3 , delegate() {
				EventDelegate.Execute(okButton);
			});
			Singleton<MnPopup>.ins.Show("All Cars Unlocked!", list3);
		}
	}

	//--------------------------------------------------
	public void OnFail()
	{
		List<EventDelegate> list3 = new List<EventDelegate>(); 
		EventDelegate.Set(list3 , delegate() {
			EventDelegate.Execute(okButton);});
		Singleton<MnPopup>.ins.Show("CANCELED", list3);
	}
	
	//--------------------------------------------------
	private IEnumerator RewardCounter()
	{
		Singleton<MnSound>.ins.coinLoop.Play();
		float timer = 0f;
		float count = 0f;
		// Unscaled time keeps the count-up running even when the time scale is 0. For example,
		// with reward 1000, 1.25 s in shows +$500.
		while(timer < 2.5f)
		{
			timer += Time.unscaledDeltaTime;
			count = Mathf.Lerp(0f, reward, timer/2.5f);
			Singleton<MnPopup>.ins.infoLabel.text = "+$" + count.ToString("F0");
			yield return new WaitForEndOfFrame();
		}
		
		// The last frame can end short of the reward, so the exact amount is set after the loop.
		Singleton<MnPopup>.ins.infoLabel.text = "+$" + reward.ToString("F0");
		
		Singleton<MnSound>.ins.coinLoop.Stop();
		yield return null;
	}
}
