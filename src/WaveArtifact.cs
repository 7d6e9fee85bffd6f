/*
 * Each ball gets a tone chosen by its codeName and plays it as a generated sine wave. It also gets
 * a coloured light that follows it, plus rolling and collision sounds. The static tables let
 * DoorScript turn a door's code into the single tone or the beat between two tones that opens it.
 * The instance getFrequency reports the tone this ball produces.
 */
using UnityEngine;

public class WaveArtifact : MonoBehaviour 
{
	int position;

	int samplerate = 44100;
	float frequency = 310;

	public string codeName = "A";

	private Rigidbody rBody;

	private AudioSource rollingAudioSource;
	public AudioClip rollingSound;

	private AudioSource collisionAudioSource;
	public AudioClip collisionSound;

	private GameObject light;

	public static float getFrequency(string name)
	{
		if (name == "A")
		{
			return 50f;
		}

		if (name == "B")
		{
			return 80f;
		}

		if (name == "C")
		{
			return 105f;
		}

		// AC's single tone reuses B's 80; its beat is C - A, 105 - 50 = 55.
		if (name == "AC")
		{
			return getFrequency("B");
		}
		return 0f;
	}

	/// <summary>
	/// This gives the beat between two single tones: "AB" gives 30, "BC" 25 and "AC" 55. Any other
	/// name gives 0, which DoorScript treats as having no beat lock.
	/// </summary>
	public static float getMonauralFrequency(string name)
	{
		if (name == "AB")
		{
			return Mathf.Abs(getFrequency("B") - getFrequency("A"));
		}

		if (name == "BC")
		{
			return Mathf.Abs(getFrequency("C") - getFrequency("B"));
		}

		if (name == "AC")
		{
			return Mathf.Abs(getFrequency("C") - getFrequency("A"));
		}
		return 0f;
	}

	// Use this for initialization
	void Start () 
	{
		string lightName = string.Empty;
		if (codeName == "A")
		{
			lightName = "RedBallLight";
		}
		if (codeName == "B")
		{
			lightName = "GreenBallLight";
		}
		if (codeName == "C")
		{
			lightName = "BlueBallLight";
		}

		// Only "A", "B" and "C" pick a light prefab from Resources, and the new light is told to
		// follow this ball.
		light = Instantiate(Resources.Load(lightName)) as GameObject; 
		light.GetComponent<followBall>().follow = gameObject;

		rBody = GetComponent<Rigidbody>();

		rollingAudioSource = gameObject.AddComponent<AudioSource>();
		rollingAudioSource.clip = rollingSound;
		rollingAudioSource.loop = true;
		rollingAudioSource.volume = 0f;
		rollingAudioSource.playOnAwake = true;
		rollingAudioSource.Play(); //this is here so that it sounds!

		collisionAudioSource = gameObject.AddComponent<AudioSource>();
		collisionAudioSource.clip = collisionSound;
		collisionAudioSource.loop = false;
		collisionAudioSource.playOnAwake = false;

		frequency = getFrequency(codeName);


		// This is a two-second, mono, streamed clip at 44100 Hz whose samples come from
		// OnAudioRead. OnAudioSetPosition keeps the sample counter in step when playback seeks or
		// loops.
		AudioClip myClip = AudioClip.Create("Sine", samplerate * 2, 1, samplerate, true, OnAudioRead, OnAudioSetPosition);
		AudioSource aud = GetComponent<AudioSource>();
		aud.clip = myClip;
		aud.volume = 0.5f;
		aud.Play();
		aud.loop = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		float soundThreshold = 10f;
		float soundpitch = rBody.velocity.magnitude / soundThreshold;

		if (soundpitch > 1f)
		{
			soundpitch = 1f;
		}
		rollingAudioSource.volume = soundpitch;
		rollingAudioSource.pitch = 0.95f + soundpitch * 0.05f;
	}

	public float getFrequency()
	{
		return frequency;
	}
	
	void OnAudioRead(float[] data) 
	{
		for (int count = 0; count < data.Length; count++) 
		{
			// position counts samples, so position / samplerate is the time in seconds: at 50 Hz,
			// sample 441 falls 0.01 s in, a phase of π.
			data[count] = Mathf.Sin(2.0f * Mathf.PI * frequency * position / samplerate);
			position++;
		}
	}

	void OnAudioSetPosition (int newPosition) 
	{
		position = newPosition;
	}

	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts) 
		{
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}

		float collisionThreshold = 5f;

		if (collision.relativeVelocity.magnitude > collisionThreshold)
		{
			float collisionSpeed = collision.relativeVelocity.magnitude / collisionThreshold;
			if (collisionSpeed > 1f)
			{
				collisionSpeed = 1f;
			}
			collisionAudioSource.volume = collisionSpeed;	

			collisionAudioSource.Play();
		}
	}

}
