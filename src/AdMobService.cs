/*
 * Wraps one banner ad shown at the top of the screen. The single shared instance creates it and
 * loads a test-device request when it is built, and callers then only show or hide it.
 */
using GoogleMobileAds.Api;


public class AdMobService
{
	protected BannerView bannerView;
	private static readonly string bannerAdUnitID = "YOUR_ADMOB_BANNER_AD_UNIT_ID";

	#region Singleton
	
	private AdMobService()
	{
		bannerView = new BannerView( bannerAdUnitID, AdSize.Banner, AdPosition.Top ); 
		AdRequest request = new AdRequest.Builder().AddTestDevice( AdRequest.TestDeviceSimulator ).Build();
		bannerView.LoadAd( request );
	}
	
	private static readonly AdMobService instance = new AdMobService();
	public static AdMobService sharedInstance
	{
		get
		{
			return instance;
		}
	}
	~AdMobService()
	{
		bannerView.Hide();
		bannerView.Destroy();
		bannerView = null;
	}
	
	#endregion

	public void showBanner()
	{
		bannerView.Show();
	}
	
	public void hideBanner()
	{
		bannerView.Hide();
	}
}
