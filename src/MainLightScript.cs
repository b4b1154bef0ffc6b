/*
 * Fades the attached light in from darkness: Start sets the intensity to 0 and a deadline two
 * seconds ahead, and Update then raises it by 0.2 per second until it exceeds 0.5.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(Light))]
public class MainLightScript : MonoBehaviour
{
	public float endTime;

	public MainLightScript()
	{
	}

	public virtual void  Update()
	{
		// The cast truncates toward zero, so 0.9 seconds left already gives 0, and the fade begins
		// about one second after Start.
		int time = ((int)(endTime - Time.time));
		if ( ((time <= 0) && !(light.intensity > 0.5f)) )
		{
			light.intensity = (light.intensity + (0.2f * Time.deltaTime));
		}
	}

	public virtual void  Start()
	{
		light.intensity = 0;
		endTime = (Time.time + 2);
	}
}
