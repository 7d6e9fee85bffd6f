using UnityEngine;

/// <summary>
/// Tiles the texture once per unit of scale so stretched cubes keep a constant pattern density.
/// </summary>
public class LevelCubeScript : MonoBehaviour 
{
	// Use this for initialization
	void Start () 
	{
		Vector2 textureScale = GetComponent<Renderer>().material.mainTextureScale;

		textureScale.x = transform.localScale.x; 
		textureScale.y = transform.localScale.y;

		GetComponent<Renderer>().material.mainTextureScale = textureScale;
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
