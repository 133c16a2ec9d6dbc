// Stand-in for the Unity engine, not the engine: the objects and components that the game's scripts
// use, each doing its work in the plainest form. Sounds and animation triggers are printed.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		/// <summary>
		/// Unity copies the children too and can clone any Object. Here only the original's own
		/// components are copied, each as a shallow member copy, and an original that is not a
		/// GameObject throws on the cast.
		/// </summary>
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject copy = new GameObject( original.name + "(Clone)" );
			copy.GetComponent<Transform>().localPosition = position;
			foreach( Component component in ( (GameObject)original ).GetComponents<Component>().Where( component => !( component is Transform ) ) )
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add( clone );
			}
			foreach( MonoBehaviour behaviour in copy.GetComponents<MonoBehaviour>() ) Engine.Send( behaviour, "Awake" );
			return copy;
		}

		/// <summary>
		/// Unity can destroy a single component. Here a component throws on the cast to GameObject.
		/// </summary>
		public static void Destroy( Object obj, float t )
		{
			Engine.destroys.Add( new KeyValuePair<GameObject, double>( (GameObject)obj, Engine.now + t ) );
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();

		public GameObject( string name )
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.scene.Add( this );
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add( component );
			return component;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T[] GetComponents<T>()
		{
			return components.OfType<T>().ToArray();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return GetComponents<T>().Concat( GetComponent<Transform>().children.SelectMany( child => child.gameObject.GetComponentsInChildren<T>() ) ).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentTransform;
		public Vector3 localPosition;

		public Vector3 position
		{
			// Only the parent's position is added here, whereas Unity also applies the parent's
			// rotation and scale.
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 worldPosition = position;
				if( parentTransform != null ) parentTransform.children.Remove( this );
				parentTransform = value;
				if( value != null ) value.children.Add( this );
				position = worldPosition;
			}
		}

		public int childCount
		{
			get { return children.Count; }
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		public void Invoke( string methodName, float time )
		{
			Engine.invokes.Add( new Engine.Invocation { target = this, method = methodName, due = Engine.now + time, repeatRate = -1 } );
		}

		public void InvokeRepeating( string methodName, float time, float repeatRate )
		{
			Engine.invokes.Add( new Engine.Invocation { target = this, method = methodName, due = Engine.now + time, repeatRate = repeatRate } );
		}

		public void CancelInvoke( string methodName )
		{
			Engine.invokes.RemoveAll( invocation => invocation.target == this && invocation.method == methodName );
		}
	}

	public class Renderer : Component
	{
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Collider2D : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size;
		public Vector2 offset;

		public bool OverlapPoint( Vector2 point )
		{
			return box().Contains( point );
		}

		internal bool Overlaps( BoxCollider2D other )
		{
			Rect a = box(), b = other.box();
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}

		// The box in world coordinates, its corner at the bottom left.
		private Rect box()
		{
			Vector3 center = GetComponent<Transform>().position;
			return new Rect( center.x + offset.x - size.x * 0.5f, center.y + offset.y - size.y * 0.5f, size.x, size.y );
		}
	}

	public class Animator : Component
	{
		public void SetTrigger( string name )
		{
			Console.WriteLine( gameObject.name + ": animation " + name );
		}

		// A trigger takes effect at once here, so none is left pending to reset.
		public void ResetTrigger( string name )
		{ }
	}

	public class AudioSource : Component
	{
		public AudioClip clip;

		public void Play()
		{
			Console.WriteLine( "Sound " + clip.name + ( AudioListener.volume == 0 ? " (muted)" : string.Empty ) );
		}
	}

	public class AudioClip : Object
	{ }

	public static class AudioListener
	{
		public static float volume = 1;
	}

	public class Sprite : Object
	{ }

	public class Font : Object
	{ }

	public enum TextureWrapMode
	{
		Repeat, Clamp
	}

	public class Texture2D : Object
	{
		public TextureWrapMode wrapMode;
		private int width;
		private Color[] pixels;

		public Texture2D( int width, int height )
		{
			this.width = width;
			pixels = new Color[ width * height ];
		}

		public void SetPixel( int x, int y, Color color )
		{
			pixels[ y * width + x ] = color;
		}

		// Nothing is drawn here, so there is no graphics memory to send the pixels to.
		public void Apply()
		{ }
	}
}
