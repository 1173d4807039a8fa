// Stand-in for the AdMob ad plug-in: no ad service is reached; it logs what an ad would do.
using UnityEngine;

public class AdmobAd
{
	static readonly AdmobAd instance = new AdmobAd();
	public static AdmobAd Instance() => instance;
	public void LoadInterstitialAd(bool isHiddenOnLoad) => Debug.Log("ad: interstitial loaded");
	public void ShowInterstitialAd() => Debug.Log("ad: interstitial shown");
}
