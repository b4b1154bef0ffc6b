/*
 * Tests drive the game only through Game.Start, Game.Run commands and PlayerPrefs, then check
 * stored values, the scene index, the light, the time scale and the text. Play's constructor
 * restarts the run, so each test begins in the menu with cleared prefs at time 0. Host and
 * PlayerPrefs are static, which is why parallel test runs are switched off. Prefs set before a
 * command or a Load give the state that earlier play would have reached.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior( DisableTestParallelization = true )]

// Each test starts the game as the example does and plays it with the example's commands.
public abstract class Play
{
	/// <summary>
	/// xUnit creates a new instance for each test, so this restart runs before every test.
	/// </summary>
	protected Play()
	{
		Game.Start();
	}

	protected static void Run( params string[] commands )
	{
		foreach ( string command in commands )
			Game.Run( command );
	}

	protected static void Load( int level )
	{
		// The load only takes effect at the end of a frame; one 0.02 wait runs that frame, and
		// Run's Settle then gives the new scene its first frame.
		Application.LoadLevel( level );
		Run( "wait 0.02" );
	}

	protected static int Pref( string key ) => PlayerPrefs.GetInt( key );

	protected static GameObject Ball => Game.NewestBall;

	/// <summary>
	/// The menu has no Main Light, so Find returns null there; use this only in a play scene.
	/// </summary>
	protected static Light MainLight => GameObject.Find( "Main Light" ).light;

	/// <summary>
	/// Texts come in object creation order, which Build sets: the three best texts in the menu, or
	/// level, points and balls in play.
	/// </summary>
	protected static string[] Texts => Host.objects.Select( o => o.GetComponent<TextMesh>() ).Where( t => t ).Select( t => t.text ).ToArray();
}

public class MenuTests : Play
{
	[Theory]
	[InlineData( "Part1", 1, 5 )]
	[InlineData( "Part2", 15, 5 )]
	[InlineData( "Part3bonus", 29, 1 )]
	[InlineData( "Logo", 33, 5 )]
	public void EachPartLoadsItsScene( string button, int level, int balls )
	{
		// A nonzero value shows that the click resets points.
		PlayerPrefs.SetInt( "points", 9 );
		Run( "click " + button );
		Assert.Equal( level, Application.loadedLevel );
		Assert.Equal( balls, Pref( "ballsleft" ) );
		Assert.Equal( 0, Pref( "points" ) );
	}

	[Fact]
	public void ShowsBestsIgnoresEmptyClicksAndQuitsOnEscape()
	{
		PlayerPrefs.SetInt( "best2", 7 );
		PlayerPrefs.SetInt( "ballsleft", 3 );
		// (0, -5) lies below every menu box, so the ray meets nothing and ballsleft stays at 3.
		Run( "click 0 -5" );
		Assert.Equal( new[] { "best: 0", "best: 7", "best: 0" }, Texts );
		Assert.Equal( 0, Application.loadedLevel );
		Assert.Equal( 3, Pref( "ballsleft" ) );
		Run( "escape" );
		Assert.True( Host.quit );
	}
}

public class ThrowShotsTests : Play
{
	[Fact]
	public void HeldThrowLeavesAtSpeedTowardTheRaisedAim()
	{
		Run( "click Part1", "throw 0 0 0.5", "wait 0.02" );
		// The ray meets the back wall at (0, 0, 29.5); the thrower stands at (0, -2, -10).
		Vector3 velocity = Ball.GetComponent<Rigidbody>().velocity, aim = new Vector3( 0, 6, 39.5f ).normalized;
		Assert.Equal( 10, velocity.magnitude, 2 );
		Assert.Equal( aim.y * 10, velocity.y, 2 );
		Assert.Equal( aim.z * 10, velocity.z, 2 );
		Assert.Equal( "Ball", Ball.name );
		Assert.Equal( new[] { "best: 0", "points: 0", "balls: 4" }, Texts );
		Assert.True( GameObject.Find( "PowerCube" ).transform.localScale.x > 20 );
	}

	[Fact]
	public void LastBallSlowsTimeForASecondThenNoBallIsLeft()
	{
		// Part3bonus starts with one ball, so this throw uses the last ball, named Ball2.
		Run( "click Part3bonus", "throw 0 0 0.1" );
		Assert.Equal( "Ball2", Ball.name );
		Assert.Equal( 1, Time.timeScale );
		Run( "wait 0.5" );
		Assert.Equal( 0.3f, Time.timeScale );
		Run( "wait 1" );
		Assert.Equal( 1, Time.timeScale );
		Run( "throw 0 0 0.1" );
		// Throwing with no balls left makes no new ball.
		Assert.Single( Host.objects, o => o.GetComponent<Smoke>() );
		Assert.Equal( 0, Pref( "ballsleft" ) );
	}

	[Fact]
	public void EscapeGoesBackToTheMenuWithFiveBallsAtFullSpeed()
	{
		Run( "click Part3bonus", "throw 0 0 0.1", "wait 0.6" );
		Assert.Equal( 0.3f, Time.timeScale );
		Run( "escape" );
		Assert.Equal( 0, Application.loadedLevel );
		Assert.Equal( 5, Pref( "ballsleft" ) );
		Assert.Equal( 1, Time.timeScale );
	}

	// The three scripts split the scenes into parts the same way; each point raises that part's best.
	[Theory]
	[InlineData( 14, "best1", 1 )]
	[InlineData( 15, "best2", 2 )]
	[InlineData( 28, "best2", 2 )]
	[InlineData( 29, "best3", 3 )]
	public void ScenesCountTowardTheirPartsBest( int level, string best, int shown )
	{
		// Distinct bests show which part's best the scene reads; the levels tested sit on either
		// side of each part boundary.
		PlayerPrefs.SetInt( "best1", 1 );
		PlayerPrefs.SetInt( "best2", 2 );
		PlayerPrefs.SetInt( "best3", 3 );
		PlayerPrefs.SetInt( "points", 10 );
		PlayerPrefs.SetInt( "ballsleft", 5 );
		Load( level );
		Assert.Equal( "best: " + shown, Texts[0] );
		// Entering the points zone adds 1 and the bomb adds 2, giving 11 and then 13.
		Run( "enter ColliderPoints" );
		Assert.Equal( 11, Pref( best ) );
		Run( "throw 0 0 0.1", "hit CanBomb" );
		Assert.Equal( 13, Pref( best ) );
		foreach ( (string key, int value) in new[] { ("best1", 1), ("best2", 2), ("best3", 3) } )
			if ( key != best )
				Assert.Equal( value, Pref( key ) );
	}
}

public class SmokeTests : Play
{
	public SmokeTests()
	{
		// Every Smoke test begins in scene 1 with one thrown ball.
		Run( "click Part1", "throw 0 0 0.1" );
	}

	[Fact]
	public void CanClicksWithAnEffectAndNoPoints()
	{
		Run( "hit Can" );
		Assert.Equal( new[] { "click" }, Ball.GetComponent<AudioSource>().playedOnce.Select( c => c.name ) );
		Assert.NotNull( GameObject.Find( "explosion" ) );
		Assert.Equal( 0, Pref( "points" ) );
		Run( "wait 1" );
		Assert.Null( GameObject.Find( "explosion" ) );
	}

	[Fact]
	public void CanPlusGivesOneBallAScene()
	{
		// One throw leaves 4; two hits bring only 5. After a new scene, one throw and one hit
		// again give 5, so the extra ball is limited to one per scene.
		Run( "hit CanPlus", "hit CanPlus" );
		Assert.Equal( 5, Pref( "ballsleft" ) );
		Assert.Equal( 2, Pref( "points" ) );
		Assert.Equal( 2, Pref( "best1" ) );
		Load( 2 );
		Run( "throw 0 0 0.1", "hit CanPlus" );
		Assert.Equal( 5, Pref( "ballsleft" ) );
	}

	[Fact]
	public void CanBombPushesTheBodiesNearAndIsRemoved()
	{
		Run( "hit CanBomb" );
		// Build makes three CanBombs; the one hit is gone.
		Assert.Equal( 2, Host.objects.Count( o => o.name == "CanBomb" ) );
		// The Can at x -2 lies left of the bomb, so it is pushed toward negative x.
		Assert.True( GameObject.Find( "Can" ).GetComponent<Rigidbody>().velocity.x < 0 );
		Assert.Equal( 1, Pref( "canfall" ) );
		Assert.Equal( 2, Pref( "points" ) );
		Assert.Equal( 2, Pref( "best1" ) );
	}
}

public class CollideShotsTests : Play
{
	[Fact]
	public void OnlyThePointsZoneCounts()
	{
		Run( "click Part1", "enter CanPlus" );
		Assert.Equal( 0, Pref( "canfall" ) );
		Run( "enter ColliderPoints" );
		Assert.Equal( 1, Pref( "canfall" ) );
		Assert.Equal( 1, Pref( "points" ) );
		Assert.Equal( 1, Pref( "best1" ) );
	}
}

public class LevelDoneTests : Play
{
	[Theory]
	[InlineData( 1, 3, 2 )]
	[InlineData( 14, 9, 1 )]
	[InlineData( 28, 5, 15 )]
	[InlineData( 32, 33, 0 )]
	public void TheHitThatMeetsTheTargetLightsGreenThenLoadsTheNextScene( int level, int target, int next )
	{
		PlayerPrefs.SetInt( "ballsleft", 2 );
		Load( level );
		// One less than the target, so a single entry meets it.
		PlayerPrefs.SetInt( "canfall", target - 1 );
		Run( "enter ColliderPoints" );
		Assert.Equal( Color.green, MainLight.color );
		Run( "wait 2.9" );
		Assert.Equal( level, Application.loadedLevel );
		// The next scene loads between 2.9 and 3.0 seconds after the hit.
		Run( "wait 0.1" );
		Assert.Equal( next, Application.loadedLevel );
		Assert.Equal( 3, Pref( "ballsleft" ) );
		// canfall starts again at 0 unless the run returns to the menu.
		Assert.Equal( next == 0 ? target : 0, Pref( "canfall" ) );
	}

	[Fact]
	public void ABombCanEndALevelButACountPastTheTargetDoesNothing()
	{
		Load( 2 );
		PlayerPrefs.SetInt( "ballsleft", 5 );
		PlayerPrefs.SetInt( "canfall", 5 );
		// From 5 the entry makes 6, past this level's target; from 4 the bomb's single count makes
		// exactly 5 and ends the level.
		Run( "enter ColliderPoints", "wait 3" );
		Assert.NotEqual( Color.green, MainLight.color );
		Assert.Equal( 2, Application.loadedLevel );
		PlayerPrefs.SetInt( "canfall", 4 );
		Run( "throw 0 0 0.1", "hit CanBomb" );
		Assert.Equal( Color.green, MainLight.color );
		Run( "wait 3" );
		Assert.Equal( 3, Application.loadedLevel );
	}
}

public class MainLightScriptTests : Play
{
	[Fact]
	public void LevelStartsDarkThenTheLightRisesToPastHalf()
	{
		Run( "click Part1" );
		Assert.Equal( 0, MainLight.intensity );
		// The light stays at zero for at least 0.9 seconds, then rises and holds between 0.5 and
		// 0.51.
		Run( "wait 0.9" );
		Assert.Equal( 0, MainLight.intensity );
		Run( "wait 1" );
		Assert.InRange( MainLight.intensity, 0.1f, 0.2f );
		Run( "wait 3" );
		float top = MainLight.intensity;
		Assert.InRange( top, 0.5f, 0.51f );
		Run( "wait 1" );
		Assert.Equal( top, MainLight.intensity );
	}
}

public class MusicTests : Play
{
	[Fact]
	public void TheTrackPlaysOnThroughEverySceneAndStartsOnce()
	{
		Run( "click Part1" );
		Assert.True( GameObject.Find( "Music" ).GetComponent<AudioSource>().isPlaying );
		Run( "escape" );
		AudioSource[] playing = Host.objects.Select( o => o.GetComponent<AudioSource>() ).Where( s => s && s.isPlaying ).ToArray();
		// Build adds a Music object every time the menu loads, so a single playing source and a
		// single Music object show that the track was not started twice.
		AudioSource track = Assert.Single( playing );
		Assert.Equal( "music", track.clip.name );
		Assert.True( track.loop );
		Assert.Equal( 0.8f, track.volume );
		Assert.Single( Host.objects, o => o.GetComponent<Music>() );
	}
}
