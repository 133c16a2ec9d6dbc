/*
 * Runs one round of play: a self-rescheduling timer spawns trolls along the top edge of the
 * visible world area and parents them to this object, while a once-per-second timer shortens the
 * spawn interval. Touching a live troll's collider kills it for a point, and a troll entering this
 * object's trigger costs a life. Pause exists only as Time.timeScale being 0. When lives reach 0
 * or the menu button is used, the score is saved as last score, and as best if higher, before
 * another scene loads.
 */
using System;

using UnityEngine;


public class GameplayController : MonoBehaviour
{
	public int scores;
	public int lives;
	/// <summary>
	/// Trolls still to spawn before the next growl; it drops by one per spawn, and a growl plays
	/// when it reaches 0.
	/// </summary>
	private int nextGrowlingTrollIndex;
	/// <summary>
	/// Seconds until the next spawn; it shrinks each second toward enemyTrollCreationEndInterval
	/// and is read whenever a spawn reschedules.
	/// </summary>
	private float currentCreationInterval;
	
	protected GUIStyle labelGUIStyle;
	protected GUIStyle pauseButtonGUIStyle;
	protected GUIStyle muteButtonGUIStyle;
	protected GUIStyle unmuteButtonGUIStyle;
	protected GUIStyle backgroundFadeGUIStyle;
	protected GUIStyle resumeButtonGUIStyle;
	protected GUIStyle menuButtonGUIStyle;
	
    void Start()
    {
		labelGUIStyle = new GUIStyle();
		labelGUIStyle.font = Resources.Load<Font>( "Fonts/ZINZOZO" );
		labelGUIStyle.fontSize = (int)( Screen.height * 0.055f );
		labelGUIStyle.normal.textColor = new Color( 1, 1, 1 );
		pauseButtonGUIStyle = new GUIStyle();
		pauseButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_pause_button_off" );
		pauseButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_pause_button_on" );
		muteButtonGUIStyle = new GUIStyle();
		muteButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_on" );
		muteButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_off" );
		unmuteButtonGUIStyle = new GUIStyle();
		unmuteButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_off" );
		unmuteButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Common/common_mute_button_on" );
		backgroundFadeGUIStyle = new GUIStyle();
		// A 1x1 half-transparent black texture, drawn over the full screen in OnGUI to dim the
		// game while paused.
		backgroundFadeGUIStyle.normal.background = new Texture2D( 1, 1 );
		backgroundFadeGUIStyle.normal.background.SetPixel( 0, 0, new Color( 0, 0, 0, 0.5f ) );
		backgroundFadeGUIStyle.normal.background.wrapMode = TextureWrapMode.Repeat;
		backgroundFadeGUIStyle.normal.background.Apply();
		resumeButtonGUIStyle = new GUIStyle();
		resumeButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_resume_button_off" );
		resumeButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_resume_button_on" );
		menuButtonGUIStyle = new GUIStyle();
		menuButtonGUIStyle.normal.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_menu_button_off" );
		menuButtonGUIStyle.active.background = Resources.Load<Texture2D>( "Images/Gameplay/gamefield_menu_button_on" );

		currentCreationInterval = GameplayConstants.enemyTrollCreationStartInterval;

		nextGrowlingTrollIndex = GameplayConstants.enemyTrollGrowlSoundMinInterval;

        // A one-shot Invoke that reschedules itself, so each new delay picks up the latest
        // currentCreationInterval.
        Invoke( "createEnemyTrollInvokeCallback", currentCreationInterval );
		InvokeRepeating( "accelerateEnemyTrollCreationIntervalInvokeCallback", GameplayConstants.enemyTrollCreationAccelerationStepInterval, GameplayConstants.enemyTrollCreationAccelerationStepInterval );
    }

	void Update()
	{
		if( Input.touchCount > 0 && ! isGamePaused() )
		{
			foreach( Touch touch in Input.touches )
			{
				if( touch.phase == TouchPhase.Began )
				{
					// Colliders are gathered on each began touch and include every troll parented
					// here by createEnemyTroll.
					BoxCollider2D[] collides = GetComponentsInChildren<BoxCollider2D>();
					
					foreach( BoxCollider2D collide in collides )
					{
						// Touch positions have a bottom-left pixel origin, so they need the
						// bottom-left conversion into world units.
						if( collide.OverlapPoint( ScreenUtils.ConvertBottomLeftScreenPositionToWorldPosition( touch.position ) ) )
						{
							GameEnemyTrollController enemyTroll = collide.gameObject.GetComponent<GameEnemyTrollController>();
							// A hit troll stays in the hierarchy for enemyTrollDestroyingDelay, so
							// its collider can be touched again; only trolls reporting isAlive
							// score.
							if( enemyTroll.isAlive )
							{
								showEnemyTrollDeathAnimation( collide.gameObject );
								destroyEnemyTroll( collide.gameObject, true );
								incrementScores();
							}
						}
					}
				}
			}
		}

		if( Input.GetKeyDown( KeyCode.Escape ) )
		{
			if( isGamePaused() ) resumeGame();
			else pauseGame();
		}
	}

	void OnGUI()
	{
		int width = Screen.width;
		int height = Screen.height;

		// IMGUI rects use a top-left origin, so 0.9 of the height puts both labels near the bottom
		// edge.
		GUI.Label( new Rect( width * 0.05f, height * 0.9f, width * 0.5f, height * 0.15f ), "Score: " + scores.ToString(), labelGUIStyle );
		GUI.Label( new Rect( width * 0.85f, height * 0.9f, width * 0.5f, height * 0.15f ), "Lives: " + lives.ToString(), labelGUIStyle );
		if( lives == 0 ) GUI.Label( new Rect( width * 0.5f, height * 0.5f, width * 0.3f, height * 0.1f ), "GAME OVER" );
		
		if( isGamePaused() )
		{
			// Both sizes derive from height, e.g. 1080 px gives 432x162 px buttons.
			Vector2 buttonSize = new Vector2( Screen.height * 0.4f, Screen.height * 0.15f );

			GUI.Box( new Rect( 0, 0, Screen.width, Screen.height ), string.Empty, backgroundFadeGUIStyle );

			if( GUI.Button( new Rect( ( Screen.width - buttonSize.x ) * 0.5f, ( Screen.height - buttonSize.y ) * 0.35f, buttonSize.x, buttonSize.y ), string.Empty, resumeButtonGUIStyle ) )
			{
				resumeGame();
			}
			if( GUI.Button( new Rect( ( Screen.width - buttonSize.x ) * 0.5f, ( Screen.height - buttonSize.y ) * 0.65f, buttonSize.x, buttonSize.y ), string.Empty, menuButtonGUIStyle ) )
			{
				// Time.timeScale persists across scene loads, so the game is resumed first to
				// leave the menu at normal speed.
				resumeGame();
				getBackToMenu();
			}
			if( GUI.Button( new Rect( width * 0.9f, height * 0.03f, height * 0.1f, height * 0.1f ), string.Empty, AudioListenerManager.sharedInstance.mute ? unmuteButtonGUIStyle : muteButtonGUIStyle ) )
			{
				if( AudioListenerManager.sharedInstance.mute ) AudioListenerManager.sharedInstance.mute = false;
				else AudioListenerManager.sharedInstance.mute = true;
			}
		}
		else if( GUI.Button( new Rect( width * 0.9f, height * 0.03f, height * 0.1f, height * 0.1f ), string.Empty, pauseButtonGUIStyle ) )
		{
			pauseGame();
		}
	}
	
	/// <summary>
	/// Any 2D collider entering this object's trigger counts as a troll that got through: it is
	/// marked passed, a life is lost, and the game ends at exactly 0 lives.
	/// </summary>
	void OnTriggerEnter2D( Collider2D collider )
	{
		destroyEnemyTroll( collider.gameObject, false );
		decrementLives();
		verifyGameOver();
	}

	/// <summary>
	/// Going to the background pauses the game, but returning does not resume it; mute is rechecked
	/// either way.
	/// </summary>
	void OnApplicationPause( bool pauseStatus )
	{
		if( pauseStatus ) pauseGame();
		AudioListenerManager.sharedInstance.verifyMute();
	}

	private void accelerateEnemyTrollCreationIntervalInvokeCallback()
	{
		accelerateEnemyTrollCreationInterval();
		verifyAccelerationEnemyTrollCreationIntervalInvokingNecessity();
	}
	
	private void createEnemyTrollInvokeCallback()
	{
		createEnemyTroll();

		nextGrowlingTrollIndex--;
		if( nextGrowlingTrollIndex == 0 )
		{
			playEnemyTrollRandomGrowlSound();
			// The new count is 2 + 4*r for r in [0, 1.5], truncated, so 2 to 8. For example, r =
			// 0.7 gives 4.8, so the next growl comes four spawns later.
			nextGrowlingTrollIndex = (int)( GameplayConstants.enemyTrollGrowlSoundMinInterval + GameplayConstants.enemyTrollGrowlSoundMaxExtraInterval * UnityEngine.Random.Range( 0.0f, 1.5f ) );
		}
		
		Invoke( "createEnemyTrollInvokeCallback", currentCreationInterval );
	}
	
	private void createEnemyTroll()
	{
		Rect visibleWorldRect = ScreenUtils.VisibleWorldRect;
		// VisibleWorldRect.y is the top edge (1), and x stays within 6% to 94% of the width, e.g.
		// between -1.56 and 1.56 on a 16:9 screen.
		Vector2 position = new Vector2( visibleWorldRect.x + visibleWorldRect.width * UnityEngine.Random.Range( 0.06f, 0.94f ), visibleWorldRect.y );
		GameObject enemyTroll = (GameObject)( Instantiate( Resources.Load( "Prefabs/GameEnemyTrollPrefab" ), new Vector3( position.x, position.y, 0 ), Quaternion.identity ) );
		enemyTroll.GetComponent<Transform>().parent = GetComponent<Transform>();
		sortEnemyTrollChildren();
	}

	private void accelerateEnemyTrollCreationInterval()
	{
		currentCreationInterval *= GameplayConstants.enemyTrollCreationAccelerationStepMultiplier;
		// Clamp to the floor: 0.45 multiplied by 0.9945 per step reaches 0.2 after about 147
		// steps, i.e. roughly 147 seconds at one step per second.
		if( currentCreationInterval < GameplayConstants.enemyTrollCreationEndInterval ) currentCreationInterval = GameplayConstants.enemyTrollCreationEndInterval;
	}

	private void verifyAccelerationEnemyTrollCreationIntervalInvokingNecessity()
	{
		// Exact float equality holds because the clamp assigns the constant itself; once it does,
		// acceleration stops.
		if( currentCreationInterval == GameplayConstants.enemyTrollCreationEndInterval )
			CancelInvoke( "accelerateEnemyTrollCreationIntervalInvokeCallback" );
	}
	
	private void incrementScores()
	{
		scores++;
	}
	
	private void decrementLives()
	{
		lives--;
	}

	private void verifyGameOver()
	{
		if( lives == 0 )
		{
			handleGameEnd();
		}
	}
	
	private void showEnemyTrollDeathAnimation( GameObject enemyTroll )
	{
		GameEnemyTrollController enemyTrollController = enemyTroll.GetComponent<GameEnemyTrollController>();
		enemyTrollController.die();
	}
	
	private void destroyEnemyTroll( GameObject enemyTroll, bool kicked )
	{
		// The object lingers for enemyTrollDestroyingDelay seconds before removal; only a troll
		// that passed, not one that was kicked, is marked passed.
		Destroy( enemyTroll, GameplayConstants.enemyTrollDestroyingDelay );
		if( ! kicked )
		{
			GameEnemyTrollController enemyTrollController = enemyTroll.GetComponent<GameEnemyTrollController>();
			enemyTrollController.markPassed();
		}
	}

	private void sortEnemyTrollChildren()
	{
		// Renderers come in hierarchy order, so the first troll renderer gets childCount and each
		// later one gets one less, which puts earlier children in front of newer ones.
		int sortingOrder = GetComponent<Transform>().childCount;
		Renderer[] children = GetComponentsInChildren<Renderer>();
		foreach( Renderer child in children )
		{
			if( child.gameObject.name.StartsWith( "GameEnemyTroll" ) )
				child.sortingOrder = sortingOrder--;
		}
	}

	private void handleGameEnd()
	{
		StoredPreferences.sharedInstance.LastScore = scores;
		attemptAssigningLastToBestScore();
		Application.LoadLevel( "GameOverScene" );
	}
	
	private void getBackToMenu()
	{
		StoredPreferences.sharedInstance.LastScore = scores;
		attemptAssigningLastToBestScore();
		Application.LoadLevel( "MenuScene" );
	}

	private bool isGamePaused()
	{
		return Time.timeScale == 0;
	}

	private void pauseGame()
	{
		Time.timeScale = 0;
	}
	
	private void resumeGame()
	{
		Time.timeScale = 1;
	}

	private void attemptAssigningLastToBestScore()
	{
		bool isLastScoreBetterThanBest = scores > StoredPreferences.sharedInstance.BestScore;
		if( isLastScoreBetterThanBest ) StoredPreferences.sharedInstance.BestScore = scores;
	}
	
	private void playEnemyTrollRandomGrowlSound()
	{
		// The int overload of Range excludes its max, so indices run 0 to 4, naming troll_growl_0
		// to troll_growl_4.
		int randomGrowlSoundIndex = UnityEngine.Random.Range( 0, GameplayConstants.enemyTrollGrowlSoundsNumber );
		string soundName = "troll_growl_" + randomGrowlSoundIndex.ToString();
		playSoundEffect( soundName );
	}
	
	private void playSoundEffect( string name )
	{
		// Plays the first AudioSource on this object whose clip name matches; if none matches,
		// nothing plays.
		AudioSource[] sounds = GetComponents<AudioSource>();
		foreach( AudioSource sound in sounds )
		{
			if( sound.clip.name == name )
			{
				sound.Play();
				break;
			}
		}
	}
}
