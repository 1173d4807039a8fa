/*
 * Loads an interstitial, then every timer seconds bumps a persisted "show" counter, showing the ad
 * and zeroing the counter once it exceeds show_index.
 */
using UnityEngine;

public class AdMobShow : MonoBehaviour {

	[SerializeField]
	private int show_index = 1;

	[SerializeField]
	private int timer = 10;

	// Use this for initialization
	void Start () 
	{
		AdmobAd.Instance().LoadInterstitialAd(true);
		if(!PlayerPrefs.HasKey("show")){
			PlayerPrefs.SetInt("show",show_index);
		}
		Invoke("Timer", timer);
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}

	private void Timer()
	{
		Invoke ("Timer" ,timer);
		PlayerPrefs.SetInt ("show", PlayerPrefs.GetInt ("show") + 1);
		// With show_index 1, ticks read 2 (show, reset to 0), 1, 2 (show), so an ad appears every
		// second tick.
		if (PlayerPrefs.GetInt ("show") > show_index) {
			PlayerPrefs.SetInt ("show", 0);
			Show ();
		}
	}

	private void Show()
	{
		AdmobAd.Instance().ShowInterstitialAd();
	}
}
