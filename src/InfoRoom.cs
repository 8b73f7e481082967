/*
 * Room card that shows the reward and the entry fee, then sets up MnRoom for an online or
 * single-player race when the player picks it.
 */
using UnityEngine;

public class InfoRoom : MonoBehaviour
{	
	public byte roomID;
	public byte premiumLevel;
	public int price;
	
	public UILabel reward;
	public UILabel fee;
	public UILocalize feeL;
	public UI2DSprite roomSprite;
	
	void OnEnable()
	{
		Invoke("DelayedFunc", 0.1f);
	}
	
	void DelayedFunc()
	{
		// The reward shown is twice the price, so a price of 50 shows $100.
		reward.text = "$" + (price * 2);
		// Entry is free only when the player's premium level reaches this room's level and fRace
		// is positive. Otherwise the price is appended to the fee text.
		if(MnPlayer.ins.playerSave.premium >= premiumLevel && MnPlayer.ins.playerSave.fRace > 0)
		{
			feeL.key = "free";
			feeL.OnLocalize();
		}
		else
		{
			feeL.key = "entranceFee";
			feeL.OnLocalize();
			fee.text += ": $" + (price);
		}
	}
	
	public void JoinRoom()
	{
		// Priced rooms are online (Mode.Multi). SingleRoom passes Mode.Single.
		Singleton<MnRoom>.ins.SetupRoom(roomID, premiumLevel, price, Mode.Multi, roomSprite.sprite2D);
		// The waiting screen appears only if entering the room succeeds.
		if(Singleton<MnRoom>.ins.TryEnterRoom()) Singleton<RoomSelection>.ins.SetWaitingScreen();
	}
	public void SingleRoom()
	{
		Singleton<MnRoom>.ins.SetupRoom(roomID, premiumLevel, price, Mode.Single, roomSprite.sprite2D);
		// Single play hides the room list and the back button whether or not entry succeeds.
		Singleton<MnRoom>.ins.TryEnterRoom();
		Singleton<RoomSelection>.ins.rooms.SetActive(false);
		Singleton<RoomSelection>.ins.backButton.gameObject.SetActive(false);
	}
}
