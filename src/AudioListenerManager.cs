using UnityEngine;


public class AudioListenerManager
{
	/// <summary>
	/// Created the first time the class is used, which applies the stored mute state to the audio.
	/// </summary>
	private AudioListenerManager()
	{
		verifyMute();
	}
	
	private static readonly AudioListenerManager instance = new AudioListenerManager();
	public static AudioListenerManager sharedInstance
	{
		get
		{
			return instance;
		}
	}
	
	private const string muteKey = "preferences_Mute";
	
	public bool mute
	{
		get
		{
			return PlayerPrefs.GetInt( muteKey ) == 1;
		}
		
		set
		{
			PlayerPrefs.SetInt( muteKey, value ? 1 : 0 );
			verifyMute();
		}
	}
	
	public void verifyMute()
	{
		AudioListener.volume = mute ? 0 : 1;
	}
}
