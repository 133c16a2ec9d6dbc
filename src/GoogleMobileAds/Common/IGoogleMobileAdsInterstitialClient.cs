namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;

	/// <summary>
	/// Platform side of an interstitial ad; ShowInterstitial only has an effect once IsLoaded
	/// returns true.
	/// </summary>
	internal interface IGoogleMobileAdsInterstitialClient
	{
		// Creates an interstitial ad with the given ad unit ID.
		void CreateInterstitialAd(string adUnitId);

		// Makes an ad request.  Additional targeting options can be
		// supplied with an AdRequest object.
		void LoadAd(AdRequest request);

		// Gets whether the interstitial ad is loaded.
		bool IsLoaded();

		// Shows the interstitial ad.  IsLoaded() of the interstitial ad should return
		// true otherwise this method will be ignored by the system.
		void ShowInterstitial();

		// Destroys an Interstitial object.
		void DestroyInterstitial();
	}
}
