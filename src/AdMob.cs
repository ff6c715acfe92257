using UnityEngine;
using GoogleMobileAds.Api;

public class AdMob : MonoBehaviour {

	public string Android_Banner;
	public string Android_Interstitial;
	public string ios_Banner;
	public string ios_Interstitial;

	private InterstitialAd interstitial;
	private AdRequest request;	
	private BannerView bannerView;
	private bool is_close_interstitial;

	void Awake()
	{
		RequestBanner();
	}

	private void RequestBanner()
	{
#if UNITY_ANDROID
		string adUnitId = Android_Banner;
#elif UNITY_IPHONE
		string adUnitId = ios_Banner;
#else
		string adUnitId = "unexpected_platform";
#endif	
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}	

	public void RequestInterstitial()
	{
		Debug.Log("****** RequestInterstitial1 ******* ");
		
#if UNITY_ANDROID
		string adUnitId = Android_Interstitial;
#elif UNITY_IPHONE
		string adUnitId = ios_Interstitial;
#else
		string adUnitId = "unexpected_platform";
#endif	
		Debug.Log("****** adUnitId ******* " + adUnitId);
		
		if(interstitial != null)
		{
			interstitial.Destroy();
		}

		Debug.Log("****** RequestInterstitial2 ******* ");
		interstitial = new InterstitialAd(adUnitId);
		Debug.Log("****** RequestInterstitial3 ******* ");
		request = new AdRequest.Builder().Build();
		Debug.Log("****** RequestInterstitial4 ******* ");
		interstitial.LoadAd(request);
		Debug.Log("****** RequestInterstitial5 ******* ");
		interstitial.AdClosed += HandleAdClosed;
		is_close_interstitial = false;
		Debug.Log("****** RequestInterstitial6 ******* ");
		
		if (interstitial.IsLoaded() == true)
		{
			Debug.Log("****** IsLoaded ******* ");
		}
		
	}

	void HandleAdClosed(object sender, System.EventArgs e)
	{
		Debug.Log("****** HandleAdClosed ******* ");
		is_close_interstitial = true;
	}


	public void OnBannerClose()
	{
		bannerView.Destroy();
	}

	public void OnInterstitialShow()
	{
		Debug.Log("****** OnInterstitialShow1 ******* ");
		if (interstitial.IsLoaded() == true)
		{
			Debug.Log("****** OnInterstitialShow2 ******* ");
			interstitial.Show();
		}
	}
}
