using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in is static, so tests run one at a time.
[assembly: CollectionBehavior( DisableTestParallelization = true )]

/// <summary>
/// Plays the game through the scenes as the player registers them and the engine stand-in's loop,
/// from a first run: no stored preferences, 1280x720, time running.
/// </summary>
public abstract class GameTest
{
	private static readonly StringWriter output = new StringWriter();
	private readonly int outputStart;

	protected GameTest()
	{
		Console.SetOut( output );
		File.Delete( "PlayerPrefs.txt" );
		Screen.width = 1280;
		Screen.height = 720;
		Time.timeScale = 1;
		AudioListener.volume = 1;
		Scenes.Register();
		outputStart = output.GetStringBuilder().Length;
	}

	// What the stand-ins printed since the test began; AllPrinted, since the first test.
	protected string Printed => output.ToString().Substring( outputStart );
	protected static string AllPrinted => output.ToString();

	protected static void Load( string scene )
	{
		Engine.LoadScene( scene );
		Run( 1 / 30f );
	}

	protected static void Run( float seconds )
	{
		for( int frame = 0; frame < Math.Round( seconds * 30 ); frame++ ) Engine.Step( 1 / 30f );
	}

	protected static void Tap( float x, float y )
	{
		Engine.Tap( x, y );
		Run( 1 / 30f );
	}

	protected static void Tap( GameObject obj )
	{
		Vector2 position = ScreenUtils.ConvertWorldToTopLeftScreenPosition( Position( obj ) );
		Tap( position.x, position.y );
	}

	protected static void TapButton( string background )
	{
		Rect rect = Engine.Drawn.Last( drawing => drawing.kind == "Button" && drawing.background == background ).rect;
		Tap( rect.x + rect.width / 2, rect.y + rect.height / 2 );
	}

	protected static void Back()
	{
		Engine.Back();
		Run( 1 / 30f );
	}

	protected static bool Shows( string background ) => Engine.Drawn.Any( drawing => drawing.background == background );
	protected static string[] Labels => Engine.Drawn.Where( drawing => drawing.kind == "Label" ).Select( drawing => drawing.text ).ToArray();
	protected static GameObject Find( string name ) => Engine.Objects.FirstOrDefault( obj => obj.name == name );
	protected static GameObject[] Trolls => Engine.Objects.Where( obj => obj.name == "GameEnemyTrollPrefab(Clone)" ).ToArray();
	protected static GameplayController Gameplay => Find( "Gameplay" ).GetComponent<GameplayController>();
	protected static string backgroundSprite() => Find( "Background" ).GetComponent<SpriteRenderer>().sprite.name;
	protected static Vector3 Position( GameObject obj ) => obj.GetComponent<Transform>().position;

	// The game, half a second in: its first troll is on its way.
	protected static GameObject StartGameWithATroll()
	{
		Load( "GameScene" );
		Run( 0.5f );
		return Trolls[ 0 ];
	}

	protected static void PlayUntilGameOver()
	{
		for( int second = 0; second < 10 && Find( "GameOver" ) == null; second++ ) Run( 1 );
	}
}
