// Stand-in for Ultimate Mobile's store, game-service and ad managers: nothing leaves the machine.
// The store answers unpaid; only a test's own call marks a product bought or makes a restore fail.
using System;
using System.Collections.Generic;
using UnityEngine;

public enum UM_ConnectionState { DISCONNECTED, CONNECTED }

public enum UM_TimeSpan { ALL_TIME }

public enum UM_CollectionType { GLOBAL }

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T _instance;
	public static T Instance => instance;
	public static T instance => _instance != null ? _instance : _instance = Made();

	static T Made()
	{
		GameObject go = new GameObject(typeof(T).Name);
		DontDestroyOnLoad(go);
		return go.AddComponent<T>();
	}
}

public class UM_InAppPurchaseManager : SA_Singleton<UM_InAppPurchaseManager>
{
	HashSet<string> purchased = new HashSet<string>();
	Action<bool> pendingRestore;
	public bool restoreFails;

	public bool IsProductPurchased(string productId) => purchased.Contains(productId);
	public void MarkPurchased(string productId) => purchased.Add(productId);

	public void RestorePurchases(Action<bool> onResult) => pendingRestore = onResult;

	void Update()
	{
		Action<bool> result = pendingRestore;
		pendingRestore = null;
		result?.Invoke(!restoreFails);
	}
}

public class UM_GameServiceManager : SA_Singleton<UM_GameServiceManager>
{
	Dictionary<string, long> bestScores = new Dictionary<string, long>();
	public UM_ConnectionState ConnectionSate;

	public void Connect() => ConnectionSate = UM_ConnectionState.CONNECTED;
	public void ShowLeaderBoardUI(string leaderboardId) => Debug.Log("Leaderboard " + leaderboardId);
	public void SubmitScore(string leaderboardId, long score) => bestScores[leaderboardId] = Math.Max(score, bestScores.GetValueOrDefault(leaderboardId));
	public (int Rank, long Score) GetCurrentPlayerScore(string leaderboardId, UM_TimeSpan timeSpan, UM_CollectionType collection) => bestScores.TryGetValue(leaderboardId, out long best) ? (1, best) : (-1, 0);
}

// Shows an interstitial only when one was loaded, and counts what it was asked.
public class UM_AdManager : SA_Singleton<UM_AdManager>
{
	public int loadRequests, showRequests, shown;
	bool loaded;

	public void LoadInterstitialAd() => (loadRequests, loaded) = (loadRequests + 1, true);

	public void ShowInterstitialAd()
	{
		showRequests++;
		shown += loaded ? 1 : 0;
		loaded = false;
	}
}
