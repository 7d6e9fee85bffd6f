/*
 * Each frame until it opens, the door gathers every WaveArtifact within 3 units. It opens when one
 * lone artifact's tone equals its open frequency, or when two artifacts' tones differ by its beat
 * frequency. Once open, it shakes around the position captured at that moment while its sound
 * plays. When the sound stops, it asks the SoundThing on "PlayerSphere" to play the door-opened
 * cue, then destroys the matched artifacts and itself.
 */
using UnityEngine;
using System.Collections.Generic;

public class DoorScript : MonoBehaviour 
{
	private bool opened = false;

	private Vector3 originalPos;

	public AudioClip doorOpeningSound;

	private AudioSource doorOpeningAudioSource;

	private float openFrequency = -1f;

	private float openMonauralFrequency = -1f;

	public string codeName = "A";

	private float affectRadius = 3f;

	private List<GameObject> lockedObjects = new List<GameObject>();

	private List<WaveArtifact> artifacts = new List<WaveArtifact>(); 

	// Use this for initialization
	void Start () 
	{
		doorOpeningAudioSource = gameObject.AddComponent<AudioSource>();
		doorOpeningAudioSource.clip = doorOpeningSound;
		doorOpeningAudioSource.loop = false;
		doorOpeningAudioSource.playOnAwake = false;

		// Only multi-letter codes get a beat frequency. For "AB", getFrequency returns 0, so the
		// single-tone lock stays off, and only an A (50) and B (80) pair, which differ by 30,
		// opens the door.
		if (codeName.Length > 1)
		{
			openMonauralFrequency = WaveArtifact.getMonauralFrequency (codeName);
		}
		openFrequency = WaveArtifact.getFrequency (codeName);
	}
	
	// Update is called once per frame
	void Update () 
	{
		if (opened)
		{
			//vibrate
			float vibration = (doorOpeningAudioSource.time / doorOpeningAudioSource.clip.length);
			float vibrationRange = vibration * 0.5f;

			transform.position = originalPos + new Vector3 (-vibrationRange + Random.value * vibrationRange * 2f,	
															-vibrationRange + Random.value * vibrationRange * 2f,	
															-vibrationRange + Random.value * vibrationRange * 2f);

			if (!doorOpeningAudioSource.isPlaying)
			{		
				//play next sound
				GameObject playerObj = GameObject.Find ("PlayerSphere");
				if (playerObj != null)
				{
					SoundThing soundThingObj = playerObj.GetComponent<SoundThing>();
					if (soundThingObj != null)
					{
						soundThingObj.playDoorOpened();				
					}
				}

				foreach (GameObject toLocked in lockedObjects)
				{
					Destroy (toLocked);
				}

				//destroy me
				Destroy (gameObject);
			}
		}
		else
		{		
			// The list is rebuilt every frame so that artifacts that have rolled out of range no
			// longer count.
			artifacts.Clear();
			Collider[] colliders = Physics.OverlapSphere (transform.position, affectRadius);
			foreach (Collider col in colliders)
			{
				WaveArtifact artifact = col.GetComponent<WaveArtifact>();
				if (artifact != null)
				{
					artifacts.Add (artifact);	
				}
			}

		
			//simple locks!
			if (openFrequency > 0 && artifacts.Count == 1 )
			{
				for (int i = 0; i < artifacts.Count; i++)
				{
					if (artifacts[i].getFrequency() == openFrequency)
					{
						startOpeningDoor();
						lockedObjects.Add (artifacts[i].gameObject);
					}
				}
			}

			if (openMonauralFrequency > 0 && artifacts.Count <= 2)
			{
				for (int i = 0; i < artifacts.Count; i++)
				{
					for (int j = 0; j < artifacts.Count; j++)
					{
						if (i != j)
						{
							float diffrence = Mathf.Abs (artifacts[i].getFrequency() - artifacts[j].getFrequency());
							if (diffrence == openMonauralFrequency)
							{
								startOpeningDoor();
							
								lockedObjects.Add (artifacts[i].gameObject);
								lockedObjects.Add (artifacts[j].gameObject);
							}
						}
					}
				}
			}

		}
	}

	/// <summary>
	/// The guard keeps the shake origin and the sound from being reset when several matches are
	/// found in the same frame.
	/// </summary>
	public void startOpeningDoor()
	{
		if (!opened)
		{
			originalPos = transform.position;
			opened = true;
			doorOpeningAudioSource.Play();
		}
	}
}
