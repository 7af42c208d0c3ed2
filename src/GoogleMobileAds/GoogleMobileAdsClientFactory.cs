/*
 * Creates the banner and interstitial ad clients, always as the Android implementations, and hands
 * each one the given listener so that the client can report its ad events back to it.
 */
#region
using GoogleMobileAds.Common;
#endregion


using GoogleMobileAds.Android;


namespace GoogleMobileAds
{
    /// <summary>
    /// This static class is used to instantiate platform-specific objects.
    /// </summary>
    internal class GoogleMobileAdsClientFactory
    {
        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new AndroidBannerClient(listener);
        }

        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(IAdListener listener)
        {
            return new AndroidInterstitialClient(listener);
        }
    }
}
