namespace GoogleMobileAds.Api
{
	public enum Gender
	{
		Unknown, Male, Female
	}

	// Constants representing the various positions that an AdView can be placed on the screen.
	public enum AdPosition
	{
		/// <summary>
		/// Top is the one used by the menu banner.
		/// </summary>
		Top, Bottom
	}
}
