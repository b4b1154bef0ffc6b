/*
 * Main menu: each frame it shows the three stored best scores. A left click on a named object,
 * found with a ray from the main camera, starts that part or opens another scene, and Escape
 * quits.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
public class Menu : MonoBehaviour
{
	public Ray ray;

	public RaycastHit hit;

	public TextMesh best1Text;

	public TextMesh best2Text;

	public TextMesh best3Text;

	public Menu()
	{
	}

	public virtual void  Update()
	{
		best1Text.text = RuntimeServices.op_Addition( "best: ", PlayerPrefs.GetInt( "best1", 0 ) );
		best2Text.text = RuntimeServices.op_Addition( "best: ", PlayerPrefs.GetInt( "best2", 0 ) );
		best3Text.text = RuntimeServices.op_Addition( "best: ", PlayerPrefs.GetInt( "best3", 0 ) );
		if ( Input.GetMouseButtonDown( 0 ) )
		{
			ray = Camera.main.ScreenPointToRay( Input.mousePosition );
			if ( Physics.Raycast( ray, out hit ) )
			{
				// Reset for any hit, even on an object with none of the names below, so such a
				// click still clears the run's balls and points.
				PlayerPrefs.SetInt( "ballsleft", 5 );
				PlayerPrefs.SetInt( "points", 0 );
				if ( (hit.transform.name == "Part1") )
				{
					Application.LoadLevel( 1 );
				}
				if ( (hit.transform.name == "Part2") )
				{
					Application.LoadLevel( 15 );
				}
				if ( (hit.transform.name == "Part3bonus") )
				{
					// Replaces the 5 set above, so the bonus part begins with a single ball.
					PlayerPrefs.SetInt( "ballsleft", 1 );
					Application.LoadLevel( 29 );
				}
				if ( (hit.transform.name == "Logo") )
				{
					Application.LoadLevel( 33 );
				}
			}
		}
		if ( Input.GetKeyDown( KeyCode.Escape ) )
		{
			Application.Quit();
		}
	}
}
