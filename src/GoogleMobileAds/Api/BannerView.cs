namespace GoogleMobileAds.Api
{
	using GoogleMobileAds.Common;

	// A banner ad; each call is passed on to the ad network's banner client that it creates.
	public class BannerView
	{
		private IGoogleMobileAdsBannerClient client;

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client = new BannerClient();
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}

		public void Show()
		{
			client.ShowBannerView();
		}

		public void Hide()
		{
			client.HideBannerView();
		}

		public void Destroy()
		{
			client.DestroyBannerView();
		}
	}
}
