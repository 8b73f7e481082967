// Stand-in for the Ultimate Mobile plug-in: game services kept in memory, billing that never gets paid, interstitial ads.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState { UNDEFINED, CONNECTING, CONNECTED, DISCONNECTED }

public class UM_Player
{
	public string Name { get; private set; }
	public Texture2D Avatar { get; private set; }
	public UM_Player(string name, Texture2D avatar) { Name = name; Avatar = avatar; }
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected, OnPlayerDisconnected;

	static UM_GameServiceManager()
	{
		EngineHost.OnReset += () => { OnPlayerConnected = null; OnPlayerDisconnected = null; };
	}

	readonly Dictionary<string, long> best = new Dictionary<string, long>();

	public UM_ConnectionState ConnectionSate { get; private set; }
	public UM_Player player { get; private set; }

	public void Connect()
	{
		if (ConnectionSate == UM_ConnectionState.CONNECTED) return;
		player = new UM_Player(Environment.GetEnvironmentVariable("GAMES_USER") ?? "Games Player", new Texture2D(100, 100));
		ConnectionSate = UM_ConnectionState.CONNECTED;
		if (OnPlayerConnected != null) OnPlayerConnected();
	}

	public void SubmitScore(string leaderboardId, long score)
	{
		long old;
		if (!best.TryGetValue(leaderboardId, out old) || score > old) best[leaderboardId] = score;
	}

	public long GetCurrentPlayerScore(string leaderboardId)
	{
		long score;
		return best.TryGetValue(leaderboardId, out score) ? score : 0;
	}

	/// <summary>
	/// Rank is 1 as soon as any score exists for the board and -1 before, since only this player's
	/// best is kept; the real service ranks the player against others.
	/// </summary>
	public int GetCurrentPlayerRank(string leaderboardId)
	{
		return best.ContainsKey(leaderboardId) ? 1 : -1;
	}

	public void ShowLeaderBoardUI(string leaderboardId)
	{
		Console.WriteLine("Leaderboard " + leaderboardId);
		long score;
		if (best.TryGetValue(leaderboardId, out score)) Console.WriteLine("1. " + (player != null ? player.Name : "") + " " + score);
	}
}

public class UM_InAppProduct
{
	/// <summary>
	/// Always empty, whereas the store reports the product's price text.
	/// </summary>
	public string LocalizedPrice { get { return ""; } }
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	public event Action<string, bool> OnPurchaseFinished;
	public event Action<bool> OnRestoreFinished;

	public UM_InAppProduct GetProductById(string id) { return new UM_InAppProduct(); }

	public bool IsProductPurchased(string id) { return false; }

	public void Purchase(string id)
	{
		EngineHost.Later(() => { if (OnPurchaseFinished != null) OnPurchaseFinished(id, false); });
	}

	public void RestorePurchases()
	{
		EngineHost.Later(() => { if (OnRestoreFinished != null) OnRestoreFinished(false); });
	}
}

public static class UM_AdManager
{
	public static event Action<bool> OnInterstitialLoaded;

	static UM_AdManager()
	{
		EngineHost.OnReset += () => OnInterstitialLoaded = null;
	}

	public static void LoadInterstitialAd()
	{
		if (OnInterstitialLoaded != null) OnInterstitialLoaded(true);
	}

	public static void ShowInterstitialAd() { Console.WriteLine("Interstitial ad shown"); }
}
