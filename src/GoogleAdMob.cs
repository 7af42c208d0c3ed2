using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banner at the bottom of the screen, loaded at the start of a run and kept hidden until game
/// over (DeathZoneScript shows and hides it).
/// </summary>
public class GoogleAdMob : MonoBehaviour
{
	public BannerView bannerView;

	[SerializeField]
	private string adUnitId;

	void Start()
	{
		bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd(new AdRequest.Builder().Build());
		bannerView.Hide();
	}
}
