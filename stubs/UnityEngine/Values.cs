// Stand-in for the Unity engine, not the engine: the value types, GUI styles and maths that the game's
// scripts use.
namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2( float x, float y )
		{
			this.x = x;
			this.y = y;
		}

		public static implicit operator Vector2( Vector3 v )
		{
			return new Vector2( v.x, v.y );
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );
		}

		public static Vector3 operator -( Vector3 a, Vector3 b )
		{
			return new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );
		}
	}

	// Rotation is not applied here, so the identity is all there is.
	public struct Quaternion
	{
		public static readonly Quaternion identity = new Quaternion();
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect( float x, float y, float width, float height )
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public bool Contains( Vector2 point )
		{
			return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
		}

		public override string ToString()
		{
			// Unity labels each value, as in "x:", with two decimals. Here the values are bare
			// with at most one decimal.
			return "(" + x.ToString( "0.#" ) + ", " + y.ToString( "0.#" ) + ", " + width.ToString( "0.#" ) + ", " + height.ToString( "0.#" ) + ")";
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color( float r, float g, float b, float a = 1 )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
	}

	public enum TextAnchor
	{
		UpperLeft, MiddleCenter
	}

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public Font font;
		public int fontSize;
		public TextAnchor alignment;
	}

	public static class Mathf
	{
		public static int Min( int a, int b )
		{
			return a < b ? a : b;
		}
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		/// <summary>
		/// NextDouble stays below 1, so max is never returned here, unlike Unity's float Range,
		/// which can return max.
		/// </summary>
		public static float Range( float min, float max )
		{
			return min + (float)random.NextDouble() * ( max - min );
		}

		// The maximum is left out.
		public static int Range( int min, int max )
		{
			return random.Next( min, max );
		}
	}
}
