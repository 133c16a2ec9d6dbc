/*
 * Checks each of the game's jobs through the GameTest helpers. Each test stores preferences or
 * sets the screen size, loads a scene and steps frames. It then taps GUI buttons, which are found
 * by their background texture path, or taps objects converted to screen pixels. Finally it asserts
 * on drawn labels, object positions, stored preferences or printed lines. The GameTest constructor
 * deletes the preferences file and resets screen, time scale and volume, so each test starts as a
 * first run.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, numbered as in the list of jobs.
public class JobTests : GameTest
{
	private const string muteOn = "Images/Common/common_mute_button_on";
	private const string muteOff = "Images/Common/common_mute_button_off";

	[Fact]
	public void Job01_MenuIsLandscapeShowsScoresAndBannerAndPlayStartsTheGame()
	{
		StoredPreferences.sharedInstance.BestScore = 7;
		StoredPreferences.sharedInstance.LastScore = 3;
		// Portrait rotation is switched on first, so the assertion below shows that the menu turns
		// it off rather than leaving a default.
		Screen.autorotateToPortrait = true;
		Load( "MenuScene" );
		Assert.True( Screen.autorotateToLandscapeLeft && Screen.autorotateToLandscapeRight );
		Assert.False( Screen.autorotateToPortrait || Screen.autorotateToPortraitUpsideDown );
		Assert.Equal( ScreenOrientation.AutoRotation, Screen.orientation );
		Assert.Equal( new[] { "BEST SCORE: 7", "LAST SCORE: 3" }, Labels );
		// AllPrinted is used here because an earlier test in the same process may already have
		// printed the creation and loading, while showing must happen in this test.
		Assert.Contains( "Ad banner created: unit YOUR_ADMOB_BANNER_AD_UNIT_ID, size 320x50, position Top", AllPrinted );
		Assert.Contains( "Ad banner loading, test devices: SIMULATOR", AllPrinted );
		Assert.Contains( "Ad banner shown", Printed );
		TapButton( "Images/Menu/menu_play_button_off" );
		Assert.NotNull( Find( "Gameplay" ) );
	}

	[Fact]
	public void Job02_MuteButtonsFlipTheStoredMuteAndEveryAppPauseAppliesIt()
	{
		Load( "MenuScene" );
		TapButton( muteOn );
		Assert.Equal( 0, AudioListener.volume );
		// The tap's frame drew the button before the mute flipped, so it takes one more frame to
		// see the other image.
		Run( 1 / 30f );
		Assert.True( Shows( muteOff ) );
		Assert.Contains( "preferences_Mute=1", File.ReadAllText( "PlayerPrefs.txt" ) );
		// The volume is reset by hand, so a 0 after the resume can only come from the stored mute
		// being applied again.
		AudioListener.volume = 1;
		Engine.ApplicationPause( false );
		Assert.Equal( 0, AudioListener.volume );

		Load( "GameScene" );
		// The back key brings up the screen on which the game scene draws its mute button.
		Back();
		TapButton( muteOff );
		Assert.Equal( 1, AudioListener.volume );

		Load( "GameOverScene" );
		TapButton( muteOn );
		Assert.Equal( 0, AudioListener.volume );
	}

	[Fact]
	public void Job03_TrollsSpawnOnTheTopEdgeAsChildrenNewerBehindOlderWithGrowls()
	{
		Load( "GameScene" );
		// After Load's one frame, 12 more frames (0.43 s) show no troll and 3 more (0.53 s) show
		// one.
		Run( 0.4f );
		Assert.Empty( Trolls );
		Run( 0.1f );
		Assert.InRange( Position( Assert.Single( Trolls ) ).y, 0.9f, 1 );
		Run( 0.45f );
		GameObject[] trolls = Trolls;
		Assert.Equal( 2, trolls.Length );
		Rect world = ScreenUtils.VisibleWorldRect;
		foreach( GameObject troll in trolls )
		{
			// At 1280x720 the world is about 3.56 wide from -1.78, so 6% in from each side gives
			// about -1.56 to 1.56.
			Assert.InRange( Position( troll ).x, world.x + world.width * 0.06f, world.x + world.width * 0.94f );
			Assert.Same( Find( "Gameplay" ).GetComponent<Transform>(), troll.GetComponent<Transform>().parent );
		}
		// Objects are listed in the order they were created, so the older troll has the higher
		// sorting order and each new troll is drawn behind the ones already walking.
		Assert.True( trolls[ 0 ].GetComponent<Renderer>().sortingOrder > trolls[ 1 ].GetComponent<Renderer>().sortingOrder );
		Assert.Contains( "Sound troll_growl_", Printed );
	}

	[Fact]
	public void Job04_ATrollWalksDownStopsWhenDeadAndWalksAgain()
	{
		GameObject troll = StartGameWithATroll();
		GameEnemyTrollController controller = troll.GetComponent<GameEnemyTrollController>();
		// It moves in steps of 0.036, one each 0.03 s.
		float y = Position( troll ).y;
		Run( 0.5f );
		// 0.5 s holds about 16.7 steps of 0.036, which is 0.6, and the tolerance allows about one
		// step more or less.
		Assert.Equal( y - 0.6f, Position( troll ).y, 0.04f );
		controller.die();
		y = Position( troll ).y;
		Run( 0.5f );
		Assert.Equal( y, Position( troll ).y );
		controller.walk();
		Run( 0.5f );
		Assert.Equal( y - 0.6f, Position( troll ).y, 0.04f );
		// As far at 60 frames a second as at 30.
		y = Position( troll ).y;
		for( int frame = 0; frame < 30; frame++ ) Engine.Step( 1 / 60f );
		Assert.Equal( y - 0.6f, Position( troll ).y, 0.04f );
		controller.markPassed();
		Assert.Contains( "Sound troll_pass", Printed );
	}

	[Fact]
	public void Job05_TappingATrollKillsItScoresAndRemovesItASecondLater()
	{
		GameObject troll = StartGameWithATroll();
		Tap( 5, 400 );
		Assert.Equal( 0, Gameplay.scores );
		// The back key pauses the game, so the tap on the troll below must not score.
		Back();
		Tap( troll );
		Assert.Equal( 0, Gameplay.scores );
		// A second press of the back key resumes the game, and the same tap now scores.
		Back();
		Tap( troll );
		Assert.Contains( "GameEnemyTrollPrefab(Clone): animation Die", Printed );
		Assert.Contains( "Sound troll_smash", Printed );
		Assert.Equal( 1, Gameplay.scores );
		// The troll is destroyed a second after the kill: 27 frames (0.9 s) leave it in place, and
		// 6 more (1.1 s) remove it.
		Run( 0.9f );
		Assert.Contains( troll, Engine.Objects );
		Run( 0.2f );
		Assert.DoesNotContain( troll, Engine.Objects );
	}

	[Fact]
	public void Job06_ATrollThatGetsPastCostsALifeAndTheLastOneEndsTheGame()
	{
		StoredPreferences.sharedInstance.BestScore = 5;
		Load( "GameScene" );
		Gameplay.scores = 2;
		// A troll starting near y 1 and moving at 1.2 per second meets the bottom trigger, whose
		// top is at -1.25, when its centre nears -1.05. That takes about 1.7 s after its spawn, so
		// 2.5 s is enough for it to pass.
		Run( 2.5f );
		Assert.Contains( "Sound troll_pass", Printed );
		Assert.Equal( 2, Gameplay.lives );
		PlayUntilGameOver();
		Assert.NotNull( Find( "GameOver" ) );
		Assert.Equal( 2, StoredPreferences.sharedInstance.LastScore );
		// The last score is 2, which is below the stored 5, so the best score stays.
		Assert.Equal( 5, StoredPreferences.sharedInstance.BestScore );
	}

	[Fact]
	public void Job07_PauseByButtonOrBackgroundStopsGameTimeAndMenuLeavesWithTimeRunning()
	{
		Load( "GameScene" );
		Run( 0.5f );
		TapButton( "Images/Gameplay/gamefield_pause_button_off" );
		Assert.Equal( 0, Time.timeScale );
		float[] positions = Trolls.Select( troll => Position( troll ).y ).ToArray();
		Run( 1 );
		// With the time scale at 0, a second of frames moves no troll.
		Assert.Equal( positions, Trolls.Select( troll => Position( troll ).y ) );
		Assert.Contains( Engine.Drawn, drawing => drawing.kind == "Box" );
		Assert.True( Shows( muteOn ) && Shows( "Images/Gameplay/gamefield_menu_button_off" ) );
		TapButton( "Images/Gameplay/gamefield_resume_button_off" );
		Assert.Equal( 1, Time.timeScale );

		Engine.ApplicationPause( true );
		Run( 1 / 30f );
		Assert.Equal( 0, Time.timeScale );
		Engine.ApplicationPause( false );
		Run( 1 / 30f );
		// Coming back from the background leaves the game paused.
		Assert.Equal( 0, Time.timeScale );

		Gameplay.scores = 4;
		TapButton( "Images/Gameplay/gamefield_menu_button_off" );
		Assert.NotNull( Find( "Menu" ) );
		Assert.Equal( 1, Time.timeScale );
		Assert.Equal( 4, StoredPreferences.sharedInstance.LastScore );
		// The score of 4 beats the best score of 0 from the first run, so both stored scores
		// become 4.
		Assert.Equal( 4, StoredPreferences.sharedInstance.BestScore );
	}

	[Fact]
	public void Job08_GameOverShowsTheScoresAndLeadsToTheGameOrTheMenu()
	{
		StoredPreferences.sharedInstance.LastScore = 2;
		StoredPreferences.sharedInstance.BestScore = 9;
		Load( "GameOverScene" );
		Assert.Equal( new[] { "YOUR SCORE: 2", "BEST SCORE: 9" }, Labels );
		TapButton( "Images/GameOver/game_over_try_again_button_off" );
		Assert.NotNull( Find( "Gameplay" ) );
		Load( "GameOverScene" );
		TapButton( "Images/GameOver/game_over_menu_button_off" );
		Assert.NotNull( Find( "Menu" ) );
		Load( "GameOverScene" );
		Back();
		Assert.NotNull( Find( "Menu" ) );
	}

	[Fact]
	public void Job09_ScoresAreKeptForTheNextRun()
	{
		// No preferences file exists yet, so a first run shows a best score of 0.
		Assert.Contains( "Label \"BEST SCORE: 0\"", runPlayer() );
		Load( "GameScene" );
		Gameplay.scores = 6;
		PlayUntilGameOver();
		string nextRun = runPlayer();
		Assert.Contains( "Label \"BEST SCORE: 6\"", nextRun );
		Assert.Contains( "Label \"LAST SCORE: 6\"", nextRun );
	}

	private string runPlayer()
	{
		int start = Printed.Length;
		// After the one show command, the input ends and Main returns.
		Console.SetIn( new StringReader( "show\n" ) );
		Program.Main( new string[ 0 ] );
		return Printed.Substring( start );
	}

	[Fact]
	public void Job10_EachSceneBackgroundGetsTheSpriteForTheScreenSize()
	{
		Load( "MenuScene" );
		Assert.Equal( "Images/Menu/menu_background_TS", backgroundSprite() );
		Screen.width = 480;
		Screen.height = 320;
		Load( "GameScene" );
		// The suffix added to the bare sprite path depends on the screen size, and the three sizes
		// here give three different sprites.
		Assert.Equal( "Images/Gameplay/gamefield_background_PS", backgroundSprite() );
		Screen.width = 1920;
		Screen.height = 1080;
		Load( "GameOverScene" );
		Assert.Equal( "Images/GameOver/game_over_background_TH", backgroundSprite() );
	}

	[Fact]
	public void Job11_ScreenAndWorldCoordinatesConvertBothWays()
	{
		Rect world = ScreenUtils.VisibleWorldRect;
		// The world is 2 high with its top at 1, and 1280/720 times as wide, centred on 0.
		Assert.Equal( new[] { -1280f / 720, 1, 2 * 1280f / 720, 2 }, new[] { world.x, world.y, world.width, world.height } );
		Rect screen = ScreenUtils.VisibleScreenRect;
		Assert.Equal( new float[] { 0, 0, 1280, 720 }, new[] { screen.x, screen.y, screen.width, screen.height } );
		Vector2 topLeft = ScreenUtils.ConvertTopLeftScreenPositionToWorldPosition( new Vector2( 320, 180 ) );
		// One pixel is 2/720 of a world unit, so x is -1280/720 + 320·2/720 = -640/720 and y is 1
		// - 180·2/720 = 0.5.
		Assert.Equal( new[] { -640f / 720, 0.5f }, new[] { topLeft.x, topLeft.y } );
		Vector2 back = ScreenUtils.ConvertWorldToTopLeftScreenPosition( topLeft );
		Assert.Equal( new float[] { 320, 180 }, new[] { back.x, back.y } );
		Vector2 bottomLeft = ScreenUtils.ConvertBottomLeftScreenPositionToWorldPosition( new Vector2( 320, 180 ) );
		// Measured up from the bottom, y is -1 + 180·2/720 = -0.5.
		Assert.Equal( new[] { -640f / 720, -0.5f }, new[] { bottomLeft.x, bottomLeft.y } );
		back = ScreenUtils.ConvertWorldToBottomLeftScreenPosition( bottomLeft );
		Assert.Equal( new float[] { 320, 180 }, new[] { back.x, back.y } );
	}

	[Fact]
	public void Job12_ShowingAndHidingTheBannerReachTheAdNetwork()
	{
		AdMobService.sharedInstance.showBanner();
		AdMobService.sharedInstance.hideBanner();
		// The show and hide must be the last two lines printed, in that order.
		Assert.EndsWith( "Ad banner shown" + Environment.NewLine + "Ad banner hidden" + Environment.NewLine, Printed );
	}
}
