/*
 * Keeps the game's three audio sources and publishes itself as instance on Awake.
 */
using UnityEngine;

public class SoundFxManager : MonoBehaviour 
{
	public static SoundFxManager instance;
	
	public AudioSource gameMusic;
	public AudioSource coinCollectSound;
	public AudioSource jumpSound;
	
	void Awake()
	{
		instance = this;
	}
}
