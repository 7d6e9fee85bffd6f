/*
 * Start adds four AudioSources to the player, starts the looping background music and plays the
 * level-start cue. The play methods let other scripts trigger the door-opened and level-done cues.
 * DoorScript and EndScript reach this component through the object named "PlayerSphere", so these
 * methods need Start to have run first.
 */
using UnityEngine;

public class SoundThing : MonoBehaviour 
{
	public AudioClip doorOpenSound;

	private AudioSource doorOpenAudioSource;

	public AudioClip levelDoneSound;
	
	private AudioSource levelDoneAudioSource;

	
	public AudioClip levelStartSound;
	
	private AudioSource levelStartAudioSource;

	public AudioClip bgSound;
	
	private AudioSource bgMusicAudioSource;

	// Use this for initialization
	void Start () 
	{		
		doorOpenAudioSource = gameObject.AddComponent<AudioSource>();
		doorOpenAudioSource.clip = doorOpenSound;
		doorOpenAudioSource.loop = false;
		doorOpenAudioSource.playOnAwake = false;

		levelDoneAudioSource = gameObject.AddComponent<AudioSource>();
		levelDoneAudioSource.clip = levelDoneSound;
		levelDoneAudioSource.loop = false;
		levelDoneAudioSource.playOnAwake = false;

		levelStartAudioSource = gameObject.AddComponent<AudioSource>();
		levelStartAudioSource.clip = levelStartSound;
		levelStartAudioSource.loop = false;
		levelStartAudioSource.playOnAwake = false;

		bgMusicAudioSource = gameObject.AddComponent<AudioSource>();
		bgMusicAudioSource.clip = bgSound;
		bgMusicAudioSource.loop = true;
		bgMusicAudioSource.volume = 1;
		bgMusicAudioSource.playOnAwake = true;
		bgMusicAudioSource.Play ();

		playLevelStart ();
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	/// <summary>
	/// Each cue has its own source, so starting one cue does not cut off the music or another cue.
	/// </summary>
	public void playLevelDone()
	{
		levelDoneAudioSource.Play();
	}

	public void playDoorOpened()
	{
		doorOpenAudioSource.Play();
	}

	public void playLevelStart()
	{
		levelStartAudioSource.Play ();
	}
}
