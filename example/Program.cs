// The start: it does the engine's part, which in Unity the scenes and the player do. It builds each
// scene's objects from the scripts in src/ (blank placeholders for art and sound), runs frames of
// the stand-in in stubs/, and turns typed commands, one a line, into input and contacts.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Drives the run through Host: Start builds scene 0, Run turns one typed command into frames of
/// FrameSeconds each, and State renders the scene, stored values and sound as text.
/// </summary>
public static class Game
{
	/// <summary>
	/// Real seconds per frame; Host.Frame multiplies it by Time.timeScale, so at timeScale 0.3 each
	/// frame advances game time by only 0.006 seconds.
	/// </summary>
	public const float FrameSeconds = 0.02f;

	/// <summary>
	/// Whether the latest Step loaded a scene; Settle reads it to give that scene its first frame.
	/// </summary>
	static bool loaded;

	// A thrown ball is the copy of a prefab that carries Smoke.
	public static GameObject NewestBall => Host.objects.LastOrDefault( o => o.GetComponent<Smoke>() );

	public static void Main()
	{
		Start();
		Console.WriteLine( State() );
		string line;
		// Host.quit is checked before reading, so a quit raised by a command ends the loop without
		// waiting for another line.
		while ( !Host.quit && (line = Console.ReadLine()) != null )
		{
			Console.WriteLine( "> " + line );
			Run( line );
			Console.WriteLine( State() );
		}
		if ( Host.quit )
			Console.WriteLine( "Application.Quit: the run ends" );
	}

	// Loads scene 0 first, as Unity does.
	public static void Start()
	{
		// Reset clears objects, routines, timers, PlayerPrefs and time, which lets Start run again
		// for each new run.
		Host.Reset();
		// Host.Reset leaves this static value alone, so it is set back here before any scene is
		// built.
		Music.AudioBegin = false;
		Host.buildScene = Build;
		// LoadLevel only records the index; the next Step builds scene 0 and returns true, and
		// Settle then runs one more frame so the new scripts get Start and Update.
		Application.LoadLevel( 0 );
		Step();
		Settle();
	}

	public static void Run( string line )
	{
		string[] word = line.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		// A word that is not an invariant-culture float becomes NaN, which makes numbers false so
		// no numeric case matches; "throw 0 0 x" gives {0, 0, NaN}.
		float[] number = word.Skip( 1 ).Select( w => float.TryParse( w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n ) ? n : float.NaN ).ToArray();
		bool numbers = number.All( float.IsFinite );
		// Only a command of exactly two words names an object, so "click 5" looks for an object
		// called "5".
		string name = word.Length == 2 ? word[1] : null;
		// The oldest live object of that name with a Collider; a GameObject converts to false when
		// null or destroyed, which the when target guards rely on.
		GameObject target = name == null ? null : Host.objects.FirstOrDefault( o => o.name == name && o.GetComponent<Collider>() );
		// An empty line gives null here and falls to the default case.
		switch ( word.FirstOrDefault() )
		{
			case "click" when target:
				// ScreenPointToRay keeps screen x and y as world x and y, so pressing at the
				// object's x and y aims the ray at its centre; the hold is zero seconds.
				Press( target.transform.position.x, target.transform.position.y, 0 );
				break;
			case "click" when number.Length == 2 && numbers:
				Press( number[0], number[1], 0 );
				break;
			case "throw" when number.Length == 3 && numbers:
				Press( number[0], number[1], number[2] );
				break;
			case "hit" when target:
				GameObject ball = NewestBall;
				if ( !ball )
				{
					Console.WriteLine( "no ball thrown" );
					return;
				}
				// The newest Smoke-carrying copy and the target each get OnCollisionEnter, and one
				// frame follows.
				Host.Collide( ball, target );
				Step();
				break;
			case "enter" when target:
				// The trigger always comes from the first live Can with CollideShots, whatever
				// object is named.
				GameObject can = Host.objects.FirstOrDefault( o => o.name == "Can" && o.GetComponent<CollideShots>() );
				if ( !can )
				{
					Console.WriteLine( "no Can" );
					return;
				}
				Host.Trigger( can, target );
				Step();
				break;
			case "escape" when word.Length == 1:
				// Held for one frame, then released for another: a key counts as pressed only on
				// the frame it changes, and the release sets it back to None so a later escape
				// registers again.
				Host.keyHeld = KeyCode.Escape;
				Step();
				Host.keyHeld = KeyCode.None;
				Step();
				break;
			case "wait" when number.Length == 1 && numbers:
				float until = Time.time + number[0];
				// The 0.0001 margin absorbs float rounding, so "wait 0.02" runs one frame rather
				// than two; at timeScale 0.3, "wait 1" takes 167 frames.
				while ( Time.time < until - 0.0001f )
					Step();
				break;
			// Reached only when a name was given and the guarded cases above failed, meaning no
			// live collider has that name.
			case "click" or "hit" or "enter" when name != null:
				Console.WriteLine( "no live object named " + name );
				return;
			default:
				Console.WriteLine( "unknown command: " + line );
				return;
		}
		// Commands that return early skip this, so a scene loaded in a command's last frame is
		// started before State prints.
		Settle();
	}

	// Mouse pressed at a screen point, held that long in game time, released.
	static void Press( float x, float y, float seconds )
	{
		Host.mousePosition = new Vector3( x, y, 0 );
		Host.mouseHeld = true;
		// This first frame sees the mouse go down; the loop stops one frame short so the release
		// frame completes the hold. At timeScale 1 with 0.5 seconds: press ends at 0.02, until is
		// 0.52, the loop stops at 0.50, and release brings time to 0.52.
		Step();
		float until = Time.time + seconds;
		while ( Time.time + FrameSeconds * Time.timeScale < until - 0.0001f )
			Step();
		Host.mouseHeld = false;
		Step();
	}

	static void Step()
	{
		loaded = Host.Frame( FrameSeconds );
	}

	// A scene just loaded is shown after its first frame.
	static void Settle()
	{
		if ( loaded )
			Step();
	}

	public static void Build( int level )
	{
		new GameObject( "Main Camera" ).AddComponent( typeof(Camera) ).transform.position = new Vector3( 0, 0, -10 );
		// Level 0 is the menu; every other index gets the same play layout.
		if ( level == 0 )
		{
			Menu menu = (Menu)new GameObject( "Menu" ).AddComponent( typeof(Menu) );
			menu.best1Text = Text( "Best1" );
			menu.best2Text = Text( "Best2" );
			menu.best3Text = Text( "Best3" );
			// Menu boxes are 1 unit wide at x -6, -2, 2 and 6, so a click between them meets
			// nothing.
			Box( "Part1", -6, 0, 0 );
			Box( "Part2", -2, 0, 0 );
			Box( "Part3bonus", 2, 0, 0 );
			Box( "Logo", 6, 4, 0 );
			Music music = (Music)new GameObject( "Music" ).AddComponent( typeof(Music) );
			music.SoundClip = new AudioClip { name = "music" };
			return;
		}
		new GameObject( "Main Light" ).AddComponent( typeof(MainLightScript) );
		GameObject thrower = new GameObject( "Thrower" );
		thrower.transform.position = new Vector3( 0, -2, -10 );
		ThrowShots shots = (ThrowShots)thrower.AddComponent( typeof(ThrowShots) );
		shots.levelText = Text( "LevelText" );
		shots.pointsText = Text( "PointsText" );
		shots.ballsText = Text( "BallsText" );
		shots.powerCube = new GameObject( "PowerCube" );
		// These balls are made outside the scene; only copies made by Instantiate enter
		// Host.objects.
		shots.projectile = Ball( "Ball" );
		shots.projectile2 = Ball( "Ball2" );
		// Cans sit at x -6, -4 and -2, CanPlus at x 0, 2 and 4 raised to y 3, and CanBomb at x 2,
		// 4 and 6; only the Cans carry CollideShots.
		for ( int i = 0; i < 3; i++ )
		{
			GameObject can = Box( "Can", -6 + i * 2, 0, 10 );
			can.AddComponent( typeof(Rigidbody) );
			can.AddComponent( typeof(CollideShots) );
			Box( "CanPlus", i * 2, 3, 10 ).AddComponent( typeof(Rigidbody) );
			Box( "CanBomb", 2 + i * 2, 0, 10 ).AddComponent( typeof(Rigidbody) );
		}
		Box( "ColliderPoints", 0, -8, 10 ).transform.localScale = new Vector3( 20, 1, 10 );
		// Spanning z 29.5 to 30.5, the wall stops any ray that misses everything else at z 29.5.
		Box( "BackWall", 0, 0, 30 ).transform.localScale = new Vector3( 100, 100, 1 );
	}

	/// <summary>
	/// A Collider takes its box from the transform's position and localScale, so this box is 1 unit
	/// on each side.
	/// </summary>
	static GameObject Box( string name, float x, float y, float z )
	{
		GameObject box = new GameObject( name );
		box.transform.position = new Vector3( x, y, z );
		box.AddComponent( typeof(Collider) );
		return box;
	}

	static TextMesh Text( string name )
	{
		return (TextMesh)new GameObject( name ).AddComponent( typeof(TextMesh) );
	}

	static Rigidbody Ball( string name )
	{
		// The ball and its explosion effects stay out of the scene; Instantiate copies every
		// component, field values included, so each thrown copy shares these effects and clips.
		GameObject ball = Host.Prefab( name );
		ball.transform.localScale = new Vector3( 0.3f, 0.3f, 0.3f );
		ball.AddComponent( typeof(Collider) );
		ball.AddComponent( typeof(AudioSource) );
		Smoke smoke = (Smoke)ball.AddComponent( typeof(Smoke) );
		smoke.explosion = Host.Prefab( "explosion" ).transform;
		smoke.explosion_bomb = Host.Prefab( "explosion_bomb" ).transform;
		smoke.explosion_plus = Host.Prefab( "explosion_plus" ).transform;
		smoke.click = new AudioClip { name = "click" };
		smoke.click_explode = new AudioClip { name = "click_explode" };
		// The Rigidbody is added last and returned, so Instantiate on it returns the copy's
		// Rigidbody.
		return (Rigidbody)ball.AddComponent( typeof(Rigidbody) );
	}

	public static string State()
	{
		// GetInt gives 0 for any key not yet set.
		string[] keys = { "ballsleft", "points", "canfall", "ifgetball", "best1", "best2", "best3" };
		GameObject light = GameObject.Find( "Main Light" ), cube = GameObject.Find( "PowerCube" );
		GameObject ball = NewestBall;
		// The AudioSource on the oldest object carrying Music, or null when there is none.
		AudioSource music = Host.objects.Where( o => o.GetComponent<Music>() ).Select( o => o.GetComponent<AudioSource>() ).FirstOrDefault();
		return string.Format( CultureInfo.InvariantCulture,
			"level {0} | {1}\n  {2}\n  light {3} | timeScale {4:0.00}{5}\n  ball {6}\n  effects: {7}\n  music {8}",
			Application.loadedLevel,
			string.Join( " | ", Host.objects.Select( o => o.GetComponent<TextMesh>() ).Where( t => t ).Select( t => t.text ) ),
			string.Join( " ", keys.Select( k => k + "=" + PlayerPrefs.GetInt( k ) ) ),
			light ? string.Format( CultureInfo.InvariantCulture, "({0:0.##} {1:0.##} {2:0.##}) {3:0.000}", light.light.color.r, light.light.color.g, light.light.color.b, light.light.intensity ) : "-",
			Time.timeScale,
			cube ? string.Format( CultureInfo.InvariantCulture, " | power cube {0:0}", cube.transform.localScale.x ) : "",
			!ball ? "-" : ball.name + " velocity " + (ball.GetComponent<Rigidbody>() ? Show( ball.GetComponent<Rigidbody>().velocity ) : "(its Rigidbody is gone)")
				+ " sounds: " + string.Join( ",", ball.GetComponent<AudioSource>().playedOnce.Select( c => c.name ) ),
			string.Join( ",", Host.objects.Where( o => o.name.StartsWith( "explosion" ) ).Select( o => o.name ) ),
			!music ? "-" : string.Format( CultureInfo.InvariantCulture, "{0} playing={1} loop={2} volume={3:0.0} sources playing it: {4} music objects: {5}",
				music.clip?.name ?? "-", music.isPlaying, music.loop, music.volume,
				Host.objects.Select( o => o.GetComponent<AudioSource>() ).Count( s => s && s.isPlaying && s.clip == music.clip ),
				Host.objects.Count( o => o.GetComponent<Music>() ) ) );
	}

	static string Show( Vector3 v )
	{
		return string.Format( CultureInfo.InvariantCulture, "({0:0.00}, {1:0.00}, {2:0.00}) speed {3:0.00}", v.x, v.y, v.z, v.magnitude );
	}
}
