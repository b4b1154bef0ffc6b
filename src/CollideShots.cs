/*
 * Counts scoring hits and moves the player through levels. When an object named "ColliderPoints"
 * enters this trigger, OnTriggerEnter raises the stored "canfall" and "points" counters, updates
 * the best score for the part the current level belongs to, and starts nextLevelLoad. That
 * coroutine compares the current level index with the exact "canfall" total the level needs. On a
 * match it turns the "Main Light" green, waits three seconds, loads the following scene and adds
 * one to "ballsleft". All progress lives in PlayerPrefs under the keys Menu reads and resets, so
 * the values outlive this component and scene loads.
 */
using System;
using UnityEngine;
using System.Collections;
using Boo.Lang.Runtime;

[Serializable]
public class CollideShots : MonoBehaviour
{
	/// <summary>
	/// Copy of the stored "canfall" count after the latest hit; nextLevelLoad checks the
	/// PlayerPrefs value, not this field.
	/// </summary>
	public int canfall;

	/// <summary>
	/// Set by nextLevelLoad when a level is finished, to whatever object is found under the name
	/// "Main Light".
	/// </summary>
	public GameObject thelight;

	public CollideShots()
	{
	}

	/// <summary>
	/// Only an object whose name is exactly "ColliderPoints" counts; any other collider entering
	/// the trigger does nothing, so renaming that object stops all scoring.
	/// </summary>
	public virtual void  OnTriggerEnter( Collider myTrigger  )
	{
		if ( (myTrigger.gameObject.name == "ColliderPoints") )
		{
			// Reads the stored count rather than this field, so hits add up across every instance
			// of this component in the scene. For example a stored 4 becomes 5 and is written back
			// before the coroutine started below reads it.
			canfall = (PlayerPrefs.GetInt( "canfall" ) + 1);
			PlayerPrefs.SetInt( "canfall", canfall );
			// Logs the new count; op_Addition joins the text and the number into one string.
			Debug.Log( (RuntimeServices.op_Addition( "Can: ", canfall )) );
			// Points accumulate across the levels of a run; Menu sets them to 0 when a part is
			// started.
			PlayerPrefs.SetInt( "points", (PlayerPrefs.GetInt( "points" ) + 1) );
			// The scene index picks which best score to update: below 15 is best1, 15 to 28 is
			// best2, and 29 and above is best3. For example level 20 fails the first test, passes
			// 14 < 20 < 29 and updates best2. These ranges start at the scenes Menu loads for each
			// part: 1, 15 and 29.
			if ( (Application.loadedLevel < 15) )
			{
				// Updated on every hit that beats it, so the best score rises during play rather
				// than only when a run ends.
				if ( (PlayerPrefs.GetInt( "best1" ) < PlayerPrefs.GetInt( "points" )) )
				{
					PlayerPrefs.SetInt( "best1", PlayerPrefs.GetInt( "points" ) );
				}
			}
			else
			{
				if ( ((14 < Application.loadedLevel) && (Application.loadedLevel < 29)) )
				{
					if ( (PlayerPrefs.GetInt( "best2" ) < PlayerPrefs.GetInt( "points" )) )
					{
						PlayerPrefs.SetInt( "best2", PlayerPrefs.GetInt( "points" ) );
					}
				}
				else
				{
					// Covers the bonus levels from 29 upward, and any higher index as well.
					if ( (PlayerPrefs.GetInt( "best3" ) < PlayerPrefs.GetInt( "points" )) )
					{
						PlayerPrefs.SetInt( "best3", PlayerPrefs.GetInt( "points" ) );
					}
				}
			}
			// Started on every scoring hit, after the new count is stored; a call that finds no
			// matching level and count ends without doing anything.
			StartCoroutine( nextLevelLoad() );
		}
	}

	/// <summary>
	/// Each block pairs one scene index with the exact "canfall" total that finishes it. The test
	/// is equality, so a count that steps past the target without landing on it never triggers the
	/// transition. For example on level 3 the target is 6: the hit that stores 6 starts the change,
	/// while hits that store 5 or 7 are ignored. Every block repeats the same light, wait, load and
	/// ball steps and differs only in the scene it loads.
	/// </summary>
	public virtual IEnumerator nextLevelLoad()
	{
		if ( ((1 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 3)) )
		{
			// Looked up by name each time, so the current scene needs an object called "Main
			// Light" that carries a Light component.
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			// The green light stays visible for three seconds of game time before the scene
			// changes.
			yield return new WaitForSeconds( 3 );
			// Moves to the next scene index, here from level 1 to level 2.
			Application.LoadLevel( (Application.loadedLevel + 1) );
			// Each finished level grants one more ball on top of the 5 that Menu gives when a part
			// starts.
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((2 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((3 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((4 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((5 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((6 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 8)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((7 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((8 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 7)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((9 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 9)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((10 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 9)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((11 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 3)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((12 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 4)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((13 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 7)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((14 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 9)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			// Level 14 is the last of the first part and sends play back to its first level, 1,
			// instead of on to 15.
			Application.LoadLevel( 1 );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((15 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 3)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((16 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((17 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 4)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((18 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((19 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 7)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((20 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 8)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((21 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((22 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((23 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((24 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 4)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((25 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 6)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((26 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 8)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((27 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((28 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 5)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			// Level 28 ends the second part and returns to its first level, 15, the same scene
			// Menu loads when "Part2" is clicked.
			Application.LoadLevel( 15 );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		// The first bonus level, the scene Menu opens for "Part3bonus", needs 12 hits.
		if ( ((29 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 12)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((30 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 9)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		if ( ((31 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 9)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( (Application.loadedLevel + 1) );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
		// Level 32 needs a total of 33 and, once that is reached, loads scene 0 rather than a
		// following level.
		if ( ((32 == Application.loadedLevel) && (PlayerPrefs.GetInt( "canfall" ) == 33)) )
		{
			thelight = GameObject.Find( "Main Light" );
			thelight.light.color = Color.green;
			yield return new WaitForSeconds( 3 );
			Application.LoadLevel( 0 );
			PlayerPrefs.SetInt( "ballsleft", (PlayerPrefs.GetInt( "ballsleft" ) + 1) );
		}
	}
}
