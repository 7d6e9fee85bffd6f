/*
 * Escape toggles a confirmation object, found by the name "ReallyQuit", on and off through its
 * renderer. Pressing Return while it shows loads the "menu" scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BasicMenu : MonoBehaviour
{

	private GameObject menuGObj;

	private bool menu;

	// Use this for initialization
	void Start ()
	{
		menuGObj = GameObject.Find("ReallyQuit");
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (!menu)
			{
				menu = true;
				menuGObj.GetComponent<Renderer>().enabled = true;
			}
			else
			{
				menu = false;
				menuGObj.GetComponent<Renderer>().enabled = false;		
			}
		}

		if (Input.GetKeyUp(KeyCode.Return) && menu)
		{
			SceneManager.LoadScene("menu");
		}
	}
}
