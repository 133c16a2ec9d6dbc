namespace GoogleMobileAds.Common
{
	// Interface that provides callbacks for the banner and interstitial ad.
	internal interface IAdListener
	{
		// Callback called when an ad request has successfully loaded.
		void FireAdLoaded();

		// Callback called when an ad request failed to load.
		void FireAdFailedToLoad(string message);

		// Callback called when an ad opens an overlay that covers the
		// screen.
		void FireAdOpened();

		// Callback called when an ad leaves the application (e.g., to go to the
		// browser).
		void FireAdLeftApplication();

		// Callback called when an ad removes an overlay that covers the screen.
		void FireAdClosing();
		
		// Callback called when the ad is closed
		void FireAdClosed();
	}
}
