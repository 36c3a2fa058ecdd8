/*
 * At start, sets the shared material from GameController.levelsPlayed: 1 uses background[0], 2
 * uses [1], 3 uses [2], and any other value keeps the current material.
 */
using UnityEngine;

public class BackgroundController : MonoBehaviour 
{
	public Material[] background;
	
	public virtual void Start ()
	{
		if (GameController.levelsPlayed == 1)	
		renderer.sharedMaterial = background[0];
		
		if (GameController.levelsPlayed == 2)	
		renderer.sharedMaterial = background[1]; 
		
		if (GameController.levelsPlayed == 3)	
		renderer.sharedMaterial = background[2];
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
}
