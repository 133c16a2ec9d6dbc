using System;
using System.Globalization;
using UnityEngine;


/// <summary>
/// The start, in place of the Unity player: loads MenuScene and runs the frames, turning typed
/// commands into taps, the back key and the app going to the background and back.
/// </summary>
public static class Program
{
	private const float frameLength = 1 / 30f;

	public static void Main( string[] args )
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string[] size = ( args.Length > 0 ? args[ 0 ] : "1280x720" ).Split( 'x' );
		Screen.width = int.Parse( size[ 0 ] );
		Screen.height = int.Parse( size[ 1 ] );
		Scenes.Register();
		Engine.LoadScene( "MenuScene" );
		Engine.Step( frameLength );

		string line;
		while( ( line = Console.ReadLine() ) != null )
		{
			string[] words = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
			string command = words.Length > 0 ? words[ 0 ] : string.Empty;
			float seconds, x, y;
			if( command == "wait" && words.Length == 2 && float.TryParse( words[ 1 ], out seconds ) )
			{
				for( int frame = 0; frame < Math.Round( seconds / frameLength ); frame++ ) Engine.Step( frameLength );
			}
			// A device has no touches outside its screen.
			else if( command == "tap" && words.Length == 3 && float.TryParse( words[ 1 ], out x ) && float.TryParse( words[ 2 ], out y ) && x >= 0 && x < Screen.width && y >= 0 && y < Screen.height )
			{
				Engine.Tap( x, y );
				Engine.Step( frameLength );
			}
			else if( command == "back" )
			{
				Engine.Back();
				Engine.Step( frameLength );
			}
			else if( command == "pause" || command == "resume" )
			{
				Engine.ApplicationPause( command == "pause" );
				Engine.Step( frameLength );
			}
			else if( command == "show" ) show();
			else Console.WriteLine( "Commands: wait S, tap X Y, back, pause, resume, show" );
		}
	}

	// The last frame's GUI, then each object with its position in top-left screen pixels.
	private static void show()
	{
		foreach( Engine.Drawing drawing in Engine.Drawn ) Console.WriteLine( drawing );
		foreach( GameObject obj in Engine.Objects )
		{
			Vector2 position = ScreenUtils.ConvertWorldToTopLeftScreenPosition( obj.GetComponent<Transform>().position );
			SpriteRenderer renderer = obj.GetComponent<SpriteRenderer>();
			string sprite = renderer != null && renderer.sprite != null ? " sprite " + renderer.sprite.name : string.Empty;
			Console.WriteLine( obj.name + " at (" + position.x.ToString( "0.#" ) + ", " + position.y.ToString( "0.#" ) + ")" + sprite );
		}
	}
}
