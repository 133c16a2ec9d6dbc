// Stand-in for the Unity engine, not the engine: screen, input, time, immediate-mode GUI, scene
// loading, resources and PlayerPrefs as the game's scripts use them, and Engine, the small frame loop
// that a host program drives in place of the Unity player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum ScreenOrientation
	{
		Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation
	}

	// The size is set by the host program.
	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static bool autorotateToLandscapeLeft;
		public static bool autorotateToLandscapeRight;
		public static bool autorotateToPortrait;
		public static bool autorotateToPortraitUpsideDown;
		public static ScreenOrientation orientation;
	}

	public enum TouchPhase
	{
		Began
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode
	{
		Escape
	}

	public static class Input
	{
		// Touch coordinates start at the bottom-left corner, GUI ones at the top-left.
		public static Touch[] touches
		{
			get { return Engine.tap.HasValue ? new[] { new Touch { position = new Vector2( Engine.tap.Value.x, Screen.height - Engine.tap.Value.y ), phase = TouchPhase.Began } } : new Touch[ 0 ]; }
		}

		public static int touchCount
		{
			get { return touches.Length; }
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return key == KeyCode.Escape && Engine.back;
		}
	}

	public static class Time
	{
		public static float timeScale = 1;
	}

	public static class GUI
	{
		public static void Label( Rect position, string text )
		{
			Label( position, text, null );
		}

		public static void Label( Rect position, string text, GUIStyle style )
		{
			draw( "Label", position, text, style );
		}

		public static void Box( Rect position, string text, GUIStyle style )
		{
			draw( "Box", position, text, style );
		}

		public static bool Button( Rect position, string text, GUIStyle style )
		{
			draw( "Button", position, text, style );
			return Engine.tap.HasValue && position.Contains( Engine.tap.Value );
		}

		// As in Unity, a GUI call anywhere but in OnGUI throws.
		private static void draw( string kind, Rect position, string text, GUIStyle style )
		{
			if( !Engine.inGUI ) throw new ArgumentException( "GUI functions can only be called from inside OnGUI." );
			Texture2D background = style == null ? null : style.normal.background;
			Engine.drawn.Add( new Engine.Drawing { kind = kind, rect = position, text = text, background = background == null ? null : background.name } );
		}
	}

	public static class Application
	{
		public static void LoadLevel( string name )
		{
			Engine.levelToLoad = name;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		public static Object Load( string path )
		{
			Object resource;
			registered.TryGetValue( path, out resource );
			return resource;
		}

		// The game's art is not here: each texture, font or sprite is a blank one named after its path.
		public static T Load<T>( string path ) where T : Object
		{
			T blank = (T)( typeof( T ) == typeof( Texture2D ) ? new Texture2D( 1, 1 ) : Activator.CreateInstance( typeof( T ) ) );
			blank.name = path;
			return blank;
		}
	}

	// Kept as key=value lines in a plain text file in the working directory.
	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";

		public static int GetInt( string key )
		{
			int value;
			read().TryGetValue( key, out value );
			return value;
		}

		public static void SetInt( string key, int value )
		{
			Dictionary<string, int> prefs = read();
			prefs[ key ] = value;
			File.WriteAllLines( file, prefs.Select( pref => pref.Key + "=" + pref.Value ) );
		}

		private static Dictionary<string, int> read()
		{
			if( !File.Exists( file ) ) return new Dictionary<string, int>();
			return File.ReadAllLines( file ).Select( line => line.Split( '=' ) ).ToDictionary( pair => pair[ 0 ], pair => int.Parse( pair[ 1 ] ) );
		}
	}

	/// <summary>
	/// Not Unity API: the frame loop that the host program drives, doing the Unity player's part.
	/// </summary>
	public static class Engine
	{
		public class Drawing
		{
			public string kind;
			public Rect rect;
			public string text;
			public string background;

			public override string ToString()
			{
				return kind + ( string.IsNullOrEmpty( text ) ? string.Empty : " \"" + text + "\"" ) + " " + rect + ( background == null ? string.Empty : " " + background );
			}
		}

		internal class Invocation
		{
			public MonoBehaviour target;
			public string method;
			public double due;
			public float repeatRate;
		}

		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Invocation> invokes = new List<Invocation>();
		internal static List<KeyValuePair<GameObject, double>> destroys = new List<KeyValuePair<GameObject, double>>();
		internal static List<Drawing> drawn = new List<Drawing>();
		internal static double now;
		internal static string levelToLoad;
		internal static Vector2? tap;
		internal static bool back;
		internal static bool inGUI;
		private static HashSet<Tuple<BoxCollider2D, BoxCollider2D>> overlapping = new HashSet<Tuple<BoxCollider2D, BoxCollider2D>>();
		private static Dictionary<string, Action> scenes = new Dictionary<string, Action>();

		public static void RegisterScene( string name, Action build )
		{
			scenes[ name ] = build;
		}

		// The prefab is only a pattern for Instantiate: it leaves the scene it was built in.
		public static void RegisterResource( string path, GameObject prefab )
		{
			Resources.registered[ path ] = prefab;
			scene.Remove( prefab );
		}

		public static void LoadScene( string name )
		{
			scene.Clear();
			invokes.Clear();
			destroys.Clear();
			overlapping.Clear();
			levelToLoad = null;
			Console.WriteLine( "Scene " + name + " loaded" );
			scenes[ name ]();
			foreach( MonoBehaviour behaviour in behaviours() ) Send( behaviour, "Awake" );
		}

		// A tap at a point in GUI coordinates (top-left origin), seen in the next frame.
		public static void Tap( float x, float y )
		{
			tap = new Vector2( x, y );
		}

		// The back key (Escape), seen in the next frame.
		public static void Back()
		{
			back = true;
		}

		public static void ApplicationPause( bool paused )
		{
			foreach( MonoBehaviour behaviour in behaviours() ) Send( behaviour, "OnApplicationPause", paused );
		}

		// What OnGUI drew in the last frame.
		public static Drawing[] Drawn
		{
			get { return drawn.ToArray(); }
		}

		public static GameObject[] Objects
		{
			get { return scene.ToArray(); }
		}

		public static void Step( float length )
		{
			float gameTime = length * Time.timeScale;
			now += gameTime;
			drawn.Clear();
			MonoBehaviour[] running = behaviours();
			foreach( MonoBehaviour behaviour in running.Where( behaviour => !behaviour.started ) )
			{
				behaviour.started = true;
				Send( behaviour, "Start" );
			}
			foreach( MonoBehaviour behaviour in running ) Send( behaviour, "Update" );
			// Invokes run in the order they fell due, a repeating one as many times as it fell due in
			// this frame; none is due while game time stands still.
			Invocation invocation;
			while( gameTime > 0 && ( invocation = invokes.Where( waiting => waiting.due <= now ).MinBy( waiting => waiting.due ) ) != null )
			{
				if( invocation.repeatRate < 0 ) invokes.Remove( invocation );
				else invocation.due += invocation.repeatRate;
				Send( invocation.target, invocation.method );
			}
			foreach( KeyValuePair<GameObject, double> destroy in destroys.Where( destroy => destroy.Value <= now ).ToArray() )
			{
				destroys.Remove( destroy );
				remove( destroy.Key );
			}
			BoxCollider2D[] colliders = scene.SelectMany( obj => obj.GetComponents<BoxCollider2D>() ).ToArray();
			foreach( BoxCollider2D trigger in colliders.Where( collider => collider.isTrigger ) )
			{
				foreach( BoxCollider2D other in colliders.Where( collider => collider.gameObject != trigger.gameObject ) )
				{
					Tuple<BoxCollider2D, BoxCollider2D> pair = Tuple.Create( trigger, other );
					if( !trigger.Overlaps( other ) ) overlapping.Remove( pair );
					else if( overlapping.Add( pair ) ) foreach( MonoBehaviour behaviour in trigger.GetComponents<MonoBehaviour>() ) Send( behaviour, "OnTriggerEnter2D", other );
				}
			}
			inGUI = true;
			foreach( MonoBehaviour behaviour in behaviours() ) Send( behaviour, "OnGUI" );
			inGUI = false;
			tap = null;
			back = false;
			if( levelToLoad != null ) LoadScene( levelToLoad );
		}

		// Messages are found by name, private methods too, as Unity does.
		internal static void Send( MonoBehaviour target, string message, params object[] args )
		{
			MethodInfo method = target.GetType().GetMethod( message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic );
			if( method != null ) method.Invoke( target, args );
		}

		private static MonoBehaviour[] behaviours()
		{
			return scene.SelectMany( obj => obj.GetComponents<MonoBehaviour>() ).ToArray();
		}

		private static void remove( GameObject obj )
		{
			Transform transform = obj.GetComponent<Transform>();
			foreach( Transform child in transform.children.ToArray() ) remove( child.gameObject );
			transform.parent = null;
			scene.Remove( obj );
			invokes.RemoveAll( invocation => invocation.target.gameObject == obj );
			overlapping.RemoveWhere( pair => pair.Item2.gameObject == obj );
		}
	}
}
