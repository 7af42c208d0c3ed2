// Stand-in for the ad service behind the Google Mobile Ads plugin (not its code): shows no ad,
// logs what it is asked to do, and tells the listener that no ad could be loaded.
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Android
{
	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient
	{
		readonly IAdListener listener;

		public AndroidBannerClient(IAdListener listener) { this.listener = listener; }

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { Debug.Log("Ad service: banner " + adUnitId + " " + adSize.Width + "x" + adSize.Height + " at " + position); }
		public void LoadAd(AdRequest request) { Debug.Log("Ad service: load banner"); listener.FireAdFailedToLoad("no ad service here"); }
		public void ShowBannerView() { Debug.Log("Ad service: show banner"); }
		public void HideBannerView() { Debug.Log("Ad service: hide banner"); }
		public void DestroyBannerView() { Debug.Log("Ad service: destroy banner"); }
	}

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient
	{
		readonly IAdListener listener;

		public AndroidInterstitialClient(IAdListener listener) { this.listener = listener; }

		public void CreateInterstitialAd(string adUnitId) { Debug.Log("Ad service: interstitial " + adUnitId); }
		public void LoadAd(AdRequest request) { Debug.Log("Ad service: load interstitial"); listener.FireAdFailedToLoad("no ad service here"); }
		public bool IsLoaded() { return false; }
		public void ShowInterstitial() { Debug.Log("Ad service: show interstitial"); }
		public void DestroyInterstitial() { Debug.Log("Ad service: destroy interstitial"); }
	}
}
