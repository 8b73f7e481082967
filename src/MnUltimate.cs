/// <summary>
/// Loads an interstitial through UM_AdManager, sets adReady from the load result, and clears it
/// whenever the ad is shown.
/// </summary>
public class MnUltimate : Singleton<MnUltimate>
{
	public bool adReady;

	public void LoadAd()
	{
		UM_AdManager.OnInterstitialLoaded += OnInterstitialLoaded;
		UM_AdManager.LoadInterstitialAd();
	}

	private void OnInterstitialLoaded(bool success)
	{
		UM_AdManager.OnInterstitialLoaded -= OnInterstitialLoaded;
		adReady = success;
	}

	public void ShowAd()
	{
		adReady = false;
		UM_AdManager.ShowInterstitialAd();
	}
}
