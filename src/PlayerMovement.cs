/*
 * The arrow keys push the player ball's Rigidbody, and a looping rolling sound follows its speed.
 * Holding space draws nearby rigidbodies toward the ball, and hard hits play a collision sound.
 * Both audio sources are added in Start, so Update and OnCollisionEnter depend on Start having run
 * first.
 */
using UnityEngine;

public class PlayerMovement : MonoBehaviour 
{
	private Vector3 moveTo = new Vector3 (0,0,0);
	private Rigidbody rBody;

	private AudioSource rollingAudioSource;
	public AudioClip rollingSound;

	private AudioSource collisionAudioSource;
	public AudioClip collisionSound;

	private float affectiveRadius = 7f; //movement influence!
	private float affectivePower = 3.5f; //movement influence!

	private float rollPower = 25f; //ball movement!
	// Use this for initialization
	void Start () 
	{
		rBody = GetComponent<Rigidbody> ();

		rollingAudioSource = gameObject.AddComponent<AudioSource>();
		rollingAudioSource.clip = rollingSound;
		rollingAudioSource.loop = true;
		rollingAudioSource.playOnAwake = true;
		rollingAudioSource.Play();

		collisionAudioSource = gameObject.AddComponent<AudioSource>();
		collisionAudioSource.clip = collisionSound;
		collisionAudioSource.loop = false;
		collisionAudioSource.playOnAwake = false;
	}

	// Update is called once per frame
	void Update () 
	{		
		// moveTo is reset every frame so that force applies only while keys are held. When
		// opposite keys are held together, the later check (down or right) wins.
		moveTo = new Vector3(0,0,0);

		if (Input.GetKey ("up"))
		{
			moveTo.z = 1f * rollPower;
		}
		if (Input.GetKey ("down"))
		{			
			moveTo.z = -1f * rollPower;
		}
		if (Input.GetKey ("left"))
		{		
			moveTo.x = -1f * rollPower;
		}
		if (Input.GetKey ("right"))
		{
			moveTo.x = 1f * rollPower;
		}

		rBody.AddForce (moveTo);

	
		float soundThreshold = 10f;
		// Speed maps to loudness: at 5 units/s the volume is 0.5 and the pitch 0.975, and from 10
		// units/s upward both stay at 1.
		float soundpitch = rBody.velocity.magnitude / soundThreshold;

		if (soundpitch > 1f)
		{
			soundpitch = 1f;
		}
		rollingAudioSource.volume = soundpitch;
		rollingAudioSource.pitch = 0.95f + soundpitch * 0.05f;

		if (Input.GetKey ("space"))
		{
			pullObjectsAround();
		}
	}

	private void pullObjectsAround()
	{
		Collider[] colliders = Physics.OverlapSphere (transform.position, affectiveRadius);
		foreach (Collider col in colliders)
		{
			Rigidbody otherRBody = col.GetComponent<Rigidbody>();
			if (otherRBody != null)
			{
				if (otherRBody != rBody)
				{
					Vector3 diff = rBody.transform.position - otherRBody.transform.position;
					// The pull fades linearly with distance and points from the other body toward
					// the player: at distance 3 the force is (7 - 3) × 3.5 = 14.
					float mp = (affectiveRadius - diff.magnitude) * affectivePower;
					
					Vector3 diffNormal = Vector3.Normalize (diff) * mp;
					otherRBody.AddForce (diffNormal);
				}
			}
		}
	}


	void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contact in collision.contacts) 
		{
			Debug.DrawRay(contact.point, contact.normal, Color.white);
		}
		
		float collisionThreshold = 5f;
		
		// Only impacts faster than 5 units/s play the collision sound.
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
