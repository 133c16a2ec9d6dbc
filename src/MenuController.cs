/*
 * Runs the menu scene. Each OnGUI pass draws a play button that loads the game scene, the best and
 * last scores read from StoredPreferences, and a mute toggle backed by AudioListenerManager. Start
 * fixes the orientation, builds the GUI styles once, and shows the shared banner ad.
 */
using UnityEngine;


public class MenuController : MonoBehaviour 
{
	protected GUIStyle scoreLabelGUIStyle;
	protected GUIStyle playButtonGUIStyle;
	protected GUIStyle muteButtonGUIStyle;
	protected GUIStyle unmuteButtonGUIStyle;
	
	void Start()
	{
		// Only the two landscape orientations are enabled, and AutoRotation then rotates between
		// them.
		Screen.autorotateToLandscapeLeft = true;
		Screen.autorotateToLandscapeRight = true;
		Screen.autorotateToPortrait = false;
		Screen.autorotateToPortraitUpsideDown = false;
		Screen.orientation = ScreenOrientation.AutoRotation;

		scoreLabelGUIStyle = new GUIStyle();
		scoreLabelGUIStyle.alignment = TextAnchor.MiddleCenter;
		scoreLabelGUIStyle.font = Resources.Load<Font>( "Fonts/ZINZOZO" );
		scoreLabelGUIStyle.fontSize = (int)( Screen.height * 0.05f );
		scoreLabelGUIStyle.normal.textColor = new Color( 1, 0.76f, 0.1f );
		playButtonGUIStyle = new GUIStyle();
		playButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Menu/menu_play_button_off" );
		playButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Menu/menu_play_button_on" );
		muteButtonGUIStyle = new GUIStyle();
		muteButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_on" );
		muteButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_off" );
		unmuteButtonGUIStyle = new GUIStyle();
		unmuteButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_off" );
		unmuteButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_on" );

		// If the ad service has not been built yet, this first access builds it, which creates and
		// loads the banner.
		AdMobService.sharedInstance.showBanner();
	}

	void OnGUI()
	{
		Vector2 buttonSize = new Vector2( Screen.height * 0.4f, Screen.height * 0.15f );
		// The button is centred horizontally, with its centre at 74% of the height; at 1080 px,
		// for example, a 432x162 button starts 718 px from the top.
		Vector2 buttonOrigin = new Vector2( ( Screen.width - buttonSize.x ) * 0.5f, Screen.height * 0.74f - buttonSize.y * 0.5f );
		if( GUI.Button( new Rect( buttonOrigin.x, buttonOrigin.y, buttonSize.x, buttonSize.y ), string.Empty, playButtonGUIStyle ) )
		{
			Application.LoadLevel( "GameScene" );
		}

		Rect bestScoreLabelRect = new Rect( 0, Screen.height * 0.83f, Screen.width, Screen.height * 0.1f );
		// Scores are read from PlayerPrefs on every OnGUI call, so values written by the game
		// scene show without any caching here.
		GUI.Label( bestScoreLabelRect, "BEST SCORE: " + StoredPreferences.sharedInstance.BestScore.ToString(), scoreLabelGUIStyle );
		Rect lastScoreLabelRect = new Rect( 0, Screen.height * 0.9f, Screen.width, Screen.height * 0.1f );
		GUI.Label( lastScoreLabelRect, "LAST SCORE: " + StoredPreferences.sharedInstance.LastScore.ToString(), scoreLabelGUIStyle );
		
		if( GUI.Button( new Rect( Screen.width * 0.9f, Screen.height * 0.03f, Screen.height * 0.1f, Screen.height * 0.1f ), string.Empty, AudioListenerManager.sharedInstance.mute ? unmuteButtonGUIStyle : muteButtonGUIStyle ) )
		{
			if( AudioListenerManager.sharedInstance.mute ) AudioListenerManager.sharedInstance.mute = false;
			else AudioListenerManager.sharedInstance.mute = true;
		}
	}
	
	/// <summary>
	/// Only the mute state is resynced; the menu has nothing to pause.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		AudioListenerManager.sharedInstance.verifyMute();
	}
}
