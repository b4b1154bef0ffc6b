using System;
using UnityEngine;

[Serializable]
public class Music : MonoBehaviour
{
	public AudioClip SoundClip;

	private AudioSource SoundSource;

	[NonSerialized]
	public static bool AudioBegin;

	public Ray ray;

	public RaycastHit hit;

	public Music()
	{
	}

	static Music()
	{
		AudioBegin = false;
	}

	public virtual void  Awake()
	{
		// The first one is kept across scene loads so the track plays on between levels; the copy
		// that each later load of its scene brings is removed.
		if ( AudioBegin )
		{
			Destroy( gameObject );
			return;
		}
		DontDestroyOnLoad( gameObject );
		SoundSource = ((AudioSource)gameObject.AddComponent( typeof(AudioSource) ));
		SoundSource.loop = true;
		SoundSource.volume = 0.8f;
	}

	public virtual void  Start()
	{
		// AudioBegin is static, so a Music object in a later scene will not start the track a
		// second time.
		if ( !AudioBegin )
		{
			SoundSource.clip = SoundClip;
			SoundSource.Play();
			AudioBegin = true;
		}
	}
}
