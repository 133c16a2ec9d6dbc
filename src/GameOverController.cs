/*
 * Shows the game over screen. Start reads the last score once and loads a font and button textures
 * into GUI styles. OnGUI then redraws, on every frame, a score line, a best score line read afresh
 * each time, two image buttons and a mute toggle. The try again button loads GameScene, while the
 * menu button and the Escape key load MenuScene. The mute toggle and the pause callback both go
 * through the shared AudioListenerManager instance.
 */
using UnityEngine;

// This game over controller used to preset GUI styling and render GUI labels, GUI buttons and mute/unmute button, it also used to handle gui interaction
public class GameOverController : MonoBehaviour
{
	protected int scores;
    protected GUIStyle labelGUIStyle;
    protected GUIStyle tryAgainButtonGUIStyle;
    protected GUIStyle menuButtonGUIStyle;
	protected GUIStyle muteButtonGUIStyle;
	protected GUIStyle unmuteButtonGUIStyle;


    // Use this for initialization
    private void Start()
    {
		// Cached once here, so it stays fixed while the screen is open, whereas the best score is
		// read from the shared preferences on every OnGUI call.
		scores = StoredPreferences.sharedInstance.LastScore;

        labelGUIStyle = new GUIStyle();
        labelGUIStyle.alignment = TextAnchor.MiddleCenter;
        labelGUIStyle.font = Resources.Load<Font>("Fonts/ZINZOZO");
        // Font size follows screen height: at 1080 pixels, 1080 * 0.065 = 70.2, and the int cast
        // truncates it to 70.
        labelGUIStyle.fontSize = (int)(Screen.height * 0.065f);
        labelGUIStyle.normal.textColor = new Color(1.0f, 0.76f, 0.1f);
        
        tryAgainButtonGUIStyle = new GUIStyle();
        tryAgainButtonGUIStyle.normal.background = Resources.Load<Texture2D>("Images/GameOver/game_over_try_again_button_off");
        tryAgainButtonGUIStyle.active.background = Resources.Load<Texture2D>("Images/GameOver/game_over_try_again_button_on");
        
        menuButtonGUIStyle = new GUIStyle();
        menuButtonGUIStyle.normal.background = Resources.Load<Texture2D>("Images/GameOver/game_over_menu_button_off");
        menuButtonGUIStyle.active.background = Resources.Load<Texture2D>("Images/GameOver/game_over_menu_button_on");

		muteButtonGUIStyle = new GUIStyle();
		// The mute style shows the on image at rest and the off image while pressed; the unmute
		// style below swaps the two.
		muteButtonGUIStyle.normal.background = Resources.Load<Texture2D>("Images/Common/common_mute_button_on");
		muteButtonGUIStyle.active.background = Resources.Load<Texture2D>("Images/Common/common_mute_button_off");

		unmuteButtonGUIStyle = new GUIStyle();
		unmuteButtonGUIStyle.normal.background = Resources.Load<Texture2D>("Images/Common/common_mute_button_off");
		unmuteButtonGUIStyle.active.background = Resources.Load<Texture2D>("Images/Common/common_mute_button_on");
    }

    // Update is called once per frame
    private void Update()
    {
        // If back (escape) key pressed
        if (Input.GetKeyDown(KeyCode.Escape))
		{
			Application.LoadLevel("MenuScene");
		}
    }
    
    // Callback to render GUI,'OnGUI' is Unity Native method
    private void OnGUI() {
        // Render score
        Rect scoresLabelRect = new Rect(0, Screen.height * 0.64f, Screen.width, Screen.height * 0.1f);
		GUI.Label(scoresLabelRect, "YOUR SCORE: " + scores.ToString(), labelGUIStyle);
        
        // Render best score
        Rect bestScoreLabelRect = new Rect(0, Screen.height * 0.72f, Screen.width, Screen.height * 0.1f);
        GUI.Label(bestScoreLabelRect, "BEST SCORE: " + StoredPreferences.sharedInstance.BestScore.ToString(), labelGUIStyle);

		// Try again
        Vector2 gameOverButtonGUIStyleSize = new Vector2(Screen.height * 0.4f, Screen.height * 0.15f);
		// Both buttons are 0.4 by 0.15 screen heights and are centred 0.25 heights left and right
		// of the middle, at 0.9 height. On a 1600 by 1000 screen each is 400 by 150, try again
		// starts at x = 800 - 250 - 200 = 350, y = 900 - 75 = 825, and menu starts at x = 850.
		Vector2 tryAgainButtonPointOrigin = new Vector2(Screen.width * 0.5f - Screen.height * 0.25f - gameOverButtonGUIStyleSize.x * 0.5f, Screen.height * 0.9f - gameOverButtonGUIStyleSize.y * 0.5f);
		if (GUI.Button(new Rect(tryAgainButtonPointOrigin.x, tryAgainButtonPointOrigin.y, gameOverButtonGUIStyleSize.x,gameOverButtonGUIStyleSize.y), "", tryAgainButtonGUIStyle)) {
			Application.LoadLevel("GameScene");
		}

		// Menu
		Vector2 menuButtonPointOrigin = new Vector2(Screen.width * 0.5f + Screen.height * 0.25f - gameOverButtonGUIStyleSize.x * 0.5f, Screen.height * 0.9f - gameOverButtonGUIStyleSize.y * 0.5f);
		if (GUI.Button(new Rect(menuButtonPointOrigin.x, menuButtonPointOrigin.y, gameOverButtonGUIStyleSize.x, gameOverButtonGUIStyleSize.y), "", menuButtonGUIStyle)) {
			Application.LoadLevel("MenuScene");
		}
        
        // Mute/Unmute
		Rect muteButtonRect = new Rect(Screen.width * 0.9f, Screen.height * 0.03f, Screen.height * 0.1f, Screen.height * 0.1f);
        // The style is picked from the current mute state on each frame, so the drawn icon matches
        // the state that a click will flip.
        if (GUI.Button(muteButtonRect, "", AudioListenerManager.sharedInstance.mute ? this.unmuteButtonGUIStyle : this.muteButtonGUIStyle)) {
			if (AudioListenerManager.sharedInstance.mute) {
				AudioListenerManager.sharedInstance.mute = false;
			}
			else {
				AudioListenerManager.sharedInstance.mute = true;
			}
		}
    }

    // Callback to monitor game pausing, 'OnApplicationPause' is Unity Native method
    private void OnApplicationPause(bool pauseStatus){
		// Runs on both pausing and resuming, since pauseStatus is not checked.
		AudioListenerManager.sharedInstance.verifyMute();
	}

}
