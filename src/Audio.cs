/*
 * Plays the attached audio source on start and exposes Play for replaying it on demand.
 */
using UnityEngine;

[RequireComponent( typeof( AudioSource ) )]
public class Audio: MonoBehaviour
{	
	public void Play()
	{
		GetComponent<AudioSource>().Play();
	}
    
    void Start()
    {
        var audio = GetComponent<AudioSource>();
        audio.Play();
        audio.Play( 44100 );
    }
}
