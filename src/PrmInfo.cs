/*
 * One entry in the premium-tier shop. It shows the tier's price, marks the tier the player already
 * has, and lets the player buy it with in-game money for 30 days.
 */
using UnityEngine;

public class PrmInfo : MonoBehaviour 
{
	public int prem;
	public int price;
	public UILabel priceLabel;
	public UILabel infoLabel;
	
	public GameObject lockSprite;
	public GameObject currentText;
	//--------------------------------------------------
	private void Awake()
	{
		priceLabel.text = "$" + price.ToString();
	}
	//--------------------------------------------------
	private void OnEnable()
	{
		// The lock sprite is turned on for the player's tier and every lower tier.
		if(Singleton<MnPlayer>.ins.playerSave.premium >= prem)
		{
			lockSprite.SetActive(true);
		}
		
		currentText.SetActive(false);
		if(Singleton<MnPlayer>.ins.playerSave.premium == prem)
		{
			currentText.SetActive(true);
		}
	}
	//--------------------------------------------------
	public void TryBuy()
	{
		// A false result from AddMoney leaves the premium state unchanged, but the panel still
		// closes.
		if(Singleton<MnPlayer>.ins.AddMoney(-price))
		{
			Singleton<MnPlayer>.ins.playerSave.premium = prem;
			Singleton<MnPlayer>.ins.playerSave.pTime = UnbiasedTime.Instance.Now().AddDays(30d).ToBinary();
			Singleton<MnPlayer>.ins.Save();
			// CheckDaily runs right after the purchase, so a due daily reward is granted at once.
			Singleton<MnMainMenu>.ins.CheckDaily();
		}
		
		Singleton<MnMainMenu>.ins.premPanel.SetActive(false);
		Singleton<MnMainMenu>.ins.UpdateAll();
		OnEnable();
	}
}
