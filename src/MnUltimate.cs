/*
 * Kept across loads; asks the ad manager to load or show an interstitial ad.
 */
using UnityEngine;

public class MnUltimate : Singleton<MnUltimate>
{
	void Awake()
	{
		base.Awake();
		DontDestroyOnLoad(gameObject);
	}

	public void LoadAd()
	{
		SA_Singleton<UM_AdManager>.instance.LoadInterstitialAd();
	}

	public void ShowAd()
	{
		SA_Singleton<UM_AdManager>.instance.ShowInterstitialAd();
	}
}
