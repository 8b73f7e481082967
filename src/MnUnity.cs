/*
 * Shows the Unity Ads rewarded video when it is ready and pays reward through MnPlayer.AddMoney
 * only on a Finished result; skipped or failed views pay nothing.
 */
using UnityEngine.Advertisements;

public class MnUnity : Singleton<MnUnity>
{
	//Money for a rewarded video watched to its end.
	public int reward = 1000;

	public void TryShowRewarded()
	{
		if(Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		if(result == ShowResult.Finished)
		{
			Singleton<MnPlayer>.ins.AddMoney(reward);
		}
	}
}
