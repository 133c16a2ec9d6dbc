namespace GoogleMobileAds.Common
{
	using GoogleMobileAds.Api;
	
	/// <summary>
	/// Platform side of a banner; a BannerView passes each of its calls on to these methods.
	/// </summary>
	internal interface IGoogleMobileAdsBannerClient
	{
		// Creates a banner view with the specified unit ID,
		// size, and position on the screen.
		void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);
		
		// Loads an ad for the banner. Triggered by a BannerView instance.
		void LoadAd(AdRequest request);
		
		// Shows a banner ad.  Triggered by a BannerView instance.
		void ShowBannerView();
		
		// Hides a banner ad.  Triggered by a BannerView instance.
		void HideBannerView();
		
		// Distructs a banner ad.  Triggered by a BannerView instance.
		void DestroyBannerView();
	}
}
