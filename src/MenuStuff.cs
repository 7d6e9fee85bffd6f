/*
 * The menu selects command 0 or 1 by mouse hover or by the arrow keys, through
 * MenuObject.chosenCmd, and runs it on click, Return or Space. Command 0 loads "protolevel" and
 * command 1 quits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MenuStuff : MonoBehaviour 
{

	private bool released = true;

	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update () 
	{		
		RaycastHit hit;
					
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit))
		{		
			GameObject objHit = hit.collider.gameObject;

			MenuObject mo = objHit.GetComponent<MenuObject>();

			if (mo != null)
			{			
				MenuObject.chosenCmd = mo.cmd;

				if (Input.GetButton("Fire1"))
				{
					fire();
				}
			}
		}

		// released turns each up or down press into a single toggle, so holding a key does not
		// flip the choice every frame.
		if (released)
		{
			if (Input.GetKey ("up") || Input.GetKey ("down"))
			{
				released = false;
				if (MenuObject.chosenCmd == 0) 
				{
					MenuObject.chosenCmd = 1;
				}
				else
				{
					MenuObject.chosenCmd = 0;
				}
			}
		}

		if (Input.GetKeyUp("up") || Input.GetKeyUp("down"))
		{
			released = true;
		}

		if (Input.GetKey (KeyCode.Return) || Input.GetKey (KeyCode.Space))
		{
			fire();
		}	
	}

	public void fire()
	{
		if (MenuObject.chosenCmd == 0)
		{
			SceneManager.LoadScene ("protolevel");
		}
		if (MenuObject.chosenCmd == 1)
		{		
			Application.Quit();	
		}
	}
}
