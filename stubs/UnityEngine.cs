// Stand-in for the Unity engine, which cannot be had here. It holds only the UnityEngine members
// the scripts in src/ call, doing their work plainly, and one class of its own, Host, through
// which the host program (example/) runs frames, feeds input, reports contacts and builds scenes.
// Nothing is drawn, no sound is made, and physics moves nothing by itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool( Object target )
		{
			return target != null && !target.destroyed;
		}

		// Copies the whole GameObject of the original with all its components and their field
		// values, puts the copy in the scene at the position given, and returns the copy of what
		// was passed in.
		public static Object Instantiate( Object original, Vector3 position, Quaternion rotation )
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject( source.name, false );
			copy.components.Clear();
			foreach ( Component part in source.components )
			{
				Component clone = (Component)part.MemberwiseClone();
				clone.gameObject = copy;
				copy.components.Add( clone );
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Host.Enter( copy );
			return original is GameObject ? copy : copy.components[source.components.IndexOf( (Component)original )];
		}

		// Removes a GameObject from the scene, or only the component given, at once.
		public static void Destroy( Object target )
		{
			if ( target is GameObject gone )
			{
				Host.objects.Remove( gone );
				foreach ( Component part in gone.components )
					part.destroyed = true;
			}
			else
				((Component)target).gameObject.components.Remove( (Component)target );
			target.destroyed = true;
		}

		public static void Destroy( Object target, float seconds )
		{
			Host.timers.Add( (Time.now + seconds, target) );
		}

		public static void DontDestroyOnLoad( Object target )
		{
			((GameObject)target).kept = true;
		}
	}

	public sealed class GameObject : Object
	{
		public string name;
		internal readonly List<Component> components = new List<Component>();
		internal bool inScene, kept;

		public GameObject( string name ) : this( name, true )
		{
		}

		internal GameObject( string name, bool inScene )
		{
			this.name = name;
			AddComponent( typeof(Transform) );
			if ( inScene )
				Host.Enter( this );
		}

		public Transform transform => GetComponent<Transform>();

		public Light light => GetComponent<Light>();

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		// Adds first what the type's RequireComponent asks for and the object lacks; Awake runs
		// when the object is in the scene.
		public Component AddComponent( Type type )
		{
			foreach ( RequireComponent need in type.GetCustomAttributes( typeof(RequireComponent), true ) )
				if ( !components.Any( need.type.IsInstanceOfType ) )
					AddComponent( need.type );
			Component part = (Component)Activator.CreateInstance( type );
			part.gameObject = this;
			components.Add( part );
			if ( inScene )
				part.Send( "Awake" );
			return part;
		}

		public static GameObject Find( string name )
		{
			return Host.objects.FirstOrDefault( o => o.name == name );
		}
	}

	public class Component : Object
	{
		internal bool started;

		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public Light light => GetComponent<Light>();

		public Rigidbody rigidbody => GetComponent<Rigidbody>();

		public string name => gameObject.name;

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		// Calls the script's own public method of that name, as the engine sends its messages.
		internal void Send( string message, params object[] args )
		{
			GetType().GetMethod( message )?.Invoke( this, BindingFlags.DoNotWrapExceptions, null, args, null );
		}
	}

	public class MonoBehaviour : Component
	{
		public void StartCoroutine( IEnumerator routine )
		{
			Host.Resume( new Host.Routine { owner = this, run = routine } );
		}
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = new Vector3( 1, 1, 1 );
	}

	public class Light : Component
	{
		public Color color = new Color( 1, 1, 1, 1 );
		public float intensity = 1;
	}

	public class TextMesh : Component
	{
		public string text = "";
	}

	// A box: its transform's position and localScale.
	public class Collider : Component
	{
		internal Vector3 min => transform.position - transform.localScale * 0.5f;

		internal Vector3 max => transform.position + transform.localScale * 0.5f;
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;

		// Pushes away from the position, seen as lifted by upwards below it, weaker with distance
		// and not at all past the radius.
		public void AddExplosionForce( float power, Vector3 position, float radius, float upwards )
		{
			float distance = (transform.position - position).magnitude;
			if ( distance <= radius )
				velocity = velocity + (transform.position - (position - new Vector3( 0, upwards, 0 ))).normalized * (power * (1 - distance / radius));
		}
	}

	public class Camera : Component
	{
		public static Camera main => Host.objects.Select( o => o.GetComponent<Camera>() ).FirstOrDefault( c => c );

		public static Camera mainCamera => main;

		// Screen x and y are world x and y; the ray looks along +z from the camera's plane.
		public Ray ScreenPointToRay( Vector3 point )
		{
			return new Ray( new Vector3( point.x, point.y, transform.position.z ), Vector3.forward );
		}
	}

	// A blank placeholder: there is no sound here.
	public class AudioClip : Object
	{
		public string name;
	}

	// Makes no sound; it keeps what it plays.
	public class AudioSource : Component
	{
		public AudioClip clip;
		public bool loop;
		public float volume = 1;
		public AudioClip[] playedOnce = new AudioClip[0];

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayOneShot( AudioClip clip )
		{
			playedOnce = playedOnce.Append( clip ).ToArray();
		}
	}

	public class Collision
	{
		public GameObject gameObject;
	}

	[AttributeUsage( AttributeTargets.Class, AllowMultiple = true )]
	public sealed class RequireComponent : Attribute
	{
		public readonly Type type;

		public RequireComponent( Type type )
		{
			this.type = type;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds( float seconds )
		{
			this.seconds = seconds;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3( float x, float y, float z )
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 forward => new Vector3( 0, 0, 1 );

		public float magnitude => (float)Math.Sqrt( x * x + y * y + z * z );

		public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

		public static Vector3 operator +( Vector3 a, Vector3 b ) => new Vector3( a.x + b.x, a.y + b.y, a.z + b.z );

		public static Vector3 operator -( Vector3 a, Vector3 b ) => new Vector3( a.x - b.x, a.y - b.y, a.z - b.z );

		public static Vector3 operator *( Vector3 a, float d ) => new Vector3( a.x * d, a.y * d, a.z * d );
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion( float x, float y, float z, float w )
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity => new Quaternion( 0, 0, 0, 1 );

		// The turn about their common normal that takes one direction onto the other.
		public static Quaternion FromToRotation( Vector3 fromDirection, Vector3 toDirection )
		{
			Vector3 a = fromDirection.normalized, b = toDirection.normalized;
			Quaternion q = new Quaternion( a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x, 1 + a.x * b.x + a.y * b.y + a.z * b.z );
			float length = (float)Math.Sqrt( q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w );
			return new Quaternion( q.x / length, q.y / length, q.z / length, q.w / length );
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color( float r, float g, float b, float a )
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color green => new Color( 0, 1, 0, 1 );
	}

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray( Vector3 origin, Vector3 direction )
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public enum KeyCode
	{
		None = 0,
		Escape = 27
	}

	public static class Physics
	{
		// The nearest collider the ray meets.
		public static bool Raycast( Ray ray, out RaycastHit hitInfo )
		{
			hitInfo = new RaycastHit();
			float nearest = float.PositiveInfinity;
			foreach ( Collider box in Colliders() )
			{
				float[] origin = Axes( ray.origin ), direction = Axes( ray.direction ), min = Axes( box.min ), max = Axes( box.max );
				float enter = 0, leave = float.PositiveInfinity;
				for ( int i = 0; i < 3; i++ )
				{
					if ( direction[i] == 0 )
					{
						if ( origin[i] < min[i] || origin[i] > max[i] )
							leave = -1;
						continue;
					}
					float a = (min[i] - origin[i]) / direction[i], b = (max[i] - origin[i]) / direction[i];
					enter = Math.Max( enter, Math.Min( a, b ) );
					leave = Math.Min( leave, Math.Max( a, b ) );
				}
				if ( enter <= leave && enter < nearest )
				{
					nearest = enter;
					hitInfo.point = ray.origin + ray.direction * enter;
					hitInfo.transform = box.transform;
				}
			}
			return hitInfo.transform != null;
		}

		// The colliders whose box comes within the radius of the center.
		public static Collider[] OverlapSphere( Vector3 position, float radius )
		{
			return Colliders().Where( box =>
			{
				Vector3 low = box.min, high = box.max;
				Vector3 closest = new Vector3( Math.Clamp( position.x, low.x, high.x ), Math.Clamp( position.y, low.y, high.y ), Math.Clamp( position.z, low.z, high.z ) );
				return (closest - position).magnitude <= radius;
			} ).ToArray();
		}

		static Collider[] Colliders()
		{
			return Host.objects.SelectMany( o => o.components.OfType<Collider>() ).ToArray();
		}

		static float[] Axes( Vector3 v )
		{
			return new[] { v.x, v.y, v.z };
		}
	}

	public static class Input
	{
		internal static bool mouseDown, mouseWas;
		internal static KeyCode keyDown, keyWas;

		public static Vector3 mousePosition => Host.mousePosition;

		public static bool GetMouseButtonDown( int button )
		{
			return button == 0 && mouseDown;
		}

		public static bool GetMouseButton( int button )
		{
			return button == 0 && Host.mouseHeld;
		}

		public static bool GetKeyDown( KeyCode key )
		{
			return key != KeyCode.None && key == keyDown;
		}
	}

	public static class Time
	{
		internal static double now;

		public static float time => (float)now;

		public static float deltaTime { get; internal set; }

		public static float timeScale { get; set; } = 1;

		public static float fixedDeltaTime { get; set; } = 0.02f;
	}

	public static class Application
	{
		internal static int next = -1;

		public static int loadedLevel { get; internal set; }

		// Takes effect at the end of the frame.
		public static void LoadLevel( int index )
		{
			next = index;
		}

		public static void Quit()
		{
			Host.quit = true;
		}
	}

	// Integers held in memory for the run.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> values = new Dictionary<string, int>();

		public static int GetInt( string key, int defaultValue = 0 )
		{
			return values.TryGetValue( key, out int value ) ? value : defaultValue;
		}

		public static void SetInt( string key, int value )
		{
			values[key] = value;
		}
	}

	public static class Debug
	{
		public static void Log( object message )
		{
			Console.WriteLine( message );
		}
	}

	// Not part of Unity: the host's side of the engine.
	public static class Host
	{
		// Live objects of the scene, oldest first.
		public static readonly List<GameObject> objects = new List<GameObject>();

		// Builds the objects of scene n, called when a load takes effect.
		public static Action<int> buildScene;

		// Set by Application.Quit: the host's run ends.
		public static bool quit;

		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static KeyCode keyHeld;

		internal class Routine
		{
			internal MonoBehaviour owner;
			internal IEnumerator run;
			internal double at;
		}

		static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<(double at, Object target)> timers = new List<(double, Object)>();

		// An object not in the scene, to be copied by Instantiate, as a prefab is.
		public static GameObject Prefab( string name )
		{
			return new GameObject( name, false );
		}

		// Starts a new run: no objects, no stored values, time at 0.
		public static void Reset()
		{
			objects.Clear();
			routines.Clear();
			timers.Clear();
			PlayerPrefs.values.Clear();
			Time.now = 0;
			Time.timeScale = 1;
			Time.fixedDeltaTime = 0.02f;
			Application.loadedLevel = 0;
			Application.next = -1;
			quit = mouseHeld = Input.mouseWas = false;
			keyHeld = Input.keyWas = KeyCode.None;
		}

		// One frame of that many real seconds: Start where due, then Update, coroutines and timed
		// destroys, then a load asked for. True when a scene was loaded.
		public static bool Frame( float seconds )
		{
			Time.deltaTime = seconds * Time.timeScale;
			Time.now += Time.deltaTime;
			Input.mouseDown = mouseHeld && !Input.mouseWas;
			Input.mouseWas = mouseHeld;
			Input.keyDown = keyHeld != Input.keyWas ? keyHeld : KeyCode.None;
			Input.keyWas = keyHeld;
			MonoBehaviour[] scripts = objects.SelectMany( o => o.components.OfType<MonoBehaviour>() ).ToArray();
			foreach ( MonoBehaviour script in scripts.Where( s => !s.started ) )
			{
				script.started = true;
				script.Send( "Start" );
			}
			foreach ( MonoBehaviour script in scripts.Where( s => s ) )
				script.Send( "Update" );
			foreach ( Routine routine in routines.Where( r => r.at <= Time.now + 1e-6 ).ToArray() )
				Resume( routine );
			foreach ( var timer in timers.Where( t => t.at <= Time.now + 1e-6 ).ToArray() )
			{
				timers.Remove( timer );
				Object.Destroy( timer.target );
			}
			if ( Application.next < 0 )
				return false;
			foreach ( GameObject gone in objects.Where( o => !o.kept ).ToArray() )
				Object.Destroy( gone );
			Application.loadedLevel = Application.next;
			Application.next = -1;
			buildScene( Application.loadedLevel );
			return true;
		}

		// Runs a coroutine to its next yield; it ends with its object.
		internal static void Resume( Routine routine )
		{
			routines.Remove( routine );
			if ( routine.owner && routine.run.MoveNext() )
			{
				routine.at = Time.now + ((routine.run.Current as WaitForSeconds)?.seconds ?? 0);
				routines.Add( routine );
			}
		}

		// The two objects touch: each one's scripts hear OnCollisionEnter with the other.
		public static void Collide( GameObject a, GameObject b )
		{
			Tell( a, "OnCollisionEnter", new Collision { gameObject = b } );
			Tell( b, "OnCollisionEnter", new Collision { gameObject = a } );
		}

		// One enters the other: each one's scripts hear OnTriggerEnter with the other's collider.
		public static void Trigger( GameObject a, GameObject b )
		{
			Tell( a, "OnTriggerEnter", b.GetComponent<Collider>() );
			Tell( b, "OnTriggerEnter", a.GetComponent<Collider>() );
		}

		static void Tell( GameObject target, string message, object about )
		{
			foreach ( MonoBehaviour script in target.components.OfType<MonoBehaviour>().ToArray() )
				script.Send( message, about );
		}

		internal static void Enter( GameObject entering )
		{
			entering.inScene = true;
			objects.Add( entering );
			foreach ( Component part in entering.components.ToArray() )
				part.Send( "Awake" );
		}
	}
}
