using UnityEngine;

/// <summary>
/// Keeps a light 1 unit above its ball and removes itself once that ball is destroyed.
/// </summary>
public class followBall : MonoBehaviour 
{
	public GameObject follow;

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{		
		if (follow == null)
		{
			GameObject.Destroy(gameObject);
			return;
		}

		gameObject.transform.position = new Vector3 (follow.transform.position.x, follow.transform.position.y + 1f, follow.transform.position.z);
	}
}
