using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The player touching this object shows the stage-clear sign and returns to the menu after 3 seconds.
/// </summary>
public class EndScript : MonoBehaviour 
{
	private float endTime = -1f;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{		
		// endTime stays -1 until a collision, which keeps this check off.
		if (endTime > 0 && Time.time - endTime > 3f)
		{
			SceneManager.LoadScene ("menu");
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		GameObject playerObj = GameObject.Find ("PlayerSphere");
		if (playerObj != null && collision.gameObject == playerObj)
		{
			SoundThing soundThingObj = playerObj.GetComponent<SoundThing>();
			if (soundThingObj != null)
			{		
				endTime = Time.time;
				GameObject.Find ("StageClear").GetComponent<Renderer>().enabled = true;
				soundThingObj.playLevelDone();	
			}
		}
	}
}
