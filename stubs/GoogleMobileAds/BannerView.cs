// Stand-in for the rest of the Google Mobile Ads plugin (not its code): BannerView, AdSize and
// AdRequest, passing the banner to the ad-service client that GoogleMobileAdsClientFactory gives.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize(320, 50);
		public readonly int Width, Height;
		public AdSize(int width, int height) { Width = width; Height = height; }
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView : IAdListener
	{
		readonly IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = GoogleMobileAdsClientFactory.GetGoogleMobileAdsBannerClient(this);
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request) { client.LoadAd(request); }
		public void Show() { client.ShowBannerView(); }
		public void Hide() { client.HideBannerView(); }

		void IAdListener.FireAdLoaded() { Debug.Log("Banner loaded"); }
		void IAdListener.FireAdFailedToLoad(string message) { Debug.Log("Banner failed to load: " + message); }
		void IAdListener.FireAdOpened() { }
		void IAdListener.FireAdClosing() { }
		void IAdListener.FireAdClosed() { }
		void IAdListener.FireAdLeftApplication() { }
	}
}
