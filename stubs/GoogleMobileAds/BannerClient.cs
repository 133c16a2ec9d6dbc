// Stand-in for the ad network's side of a banner: no ad is fetched or drawn; each call is printed
// with its arguments, so that a run shows what the game asks of the ad network.
namespace GoogleMobileAds.Common
{
	using System;
	using GoogleMobileAds.Api;

	internal class BannerClient : IGoogleMobileAdsBannerClient
	{
		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			Console.WriteLine("Ad banner created: unit " + adUnitId + ", size " + adSize.Width + "x" + adSize.Height + ", position " + position);
		}

		public void LoadAd(AdRequest request)
		{
			Console.WriteLine("Ad banner loading, test devices: " + string.Join(", ", request.TestDevices));
		}

		public void ShowBannerView()
		{
			Console.WriteLine("Ad banner shown");
		}

		public void HideBannerView()
		{
			Console.WriteLine("Ad banner hidden");
		}

		public void DestroyBannerView()
		{
			Console.WriteLine("Ad banner destroyed");
		}
	}
}
