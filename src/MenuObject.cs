/*
 * The object whose cmd equals the static chosenCmd, which MenuStuff sets, eases up to 2 units
 * toward -z; every other object snaps back.
 */
using UnityEngine;

public class MenuObject : MonoBehaviour 
{
	public int cmd;
	public static int chosenCmd = 0;

	private Vector3 originalPos;
	private float warp = 0;

	// Use this for initialization
	void Start () 
	{
		originalPos = gameObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () 
	{			
		if (cmd == chosenCmd)
		{
			// Each step covers a share of the remaining gap to 2: with dt 0.02, warp goes from 0
			// to 0.2.
			warp += (2-warp)*5*Time.deltaTime;
		}
		else
		{
			warp = 0;
		}

		if (warp < 0) 
		{
			warp = 0;		
		}
		if (warp > 2) 
		{
			warp = 2;		
		}

		gameObject.transform.position = (originalPos + new Vector3 (0, 0, -warp));
	}
	
	void OnMouseOver()
	{
	}
	
	void OnMouseExit()
	{
	}

	public void click()
	{
	}
}
