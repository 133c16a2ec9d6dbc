namespace GoogleMobileAds.Api
{
	using System.Collections.Generic;

	// The targeting of an ad request; built with AdRequest.Builder.
	public class AdRequest
	{
		public const string TestDeviceSimulator = "SIMULATOR";

		private AdRequest(Builder builder)
		{
			TestDevices = new List<string>(builder.testDevices);
		}

		// Devices that get test ads instead of real ones.
		public List<string> TestDevices { get; private set; }

		public class Builder
		{
			internal List<string> testDevices = new List<string>();

			public Builder AddTestDevice(string deviceId)
			{
				testDevices.Add(deviceId);
				return this;
			}

			public AdRequest Build()
			{
				return new AdRequest(this);
			}
		}
	}
}
