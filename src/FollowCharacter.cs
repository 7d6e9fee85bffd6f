using UnityEngine;

/// <summary>
/// Tracks the target on x and z but keeps its own height.
/// </summary>
public class FollowCharacter : MonoBehaviour 
{
	public GameObject follow;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{		
		Vector3 currentPos = gameObject.transform.position;
		gameObject.transform.position = new Vector3 (follow.transform.position.x, currentPos.y, follow.transform.position.z);
	}
}
