/*
 * Repeatedly spawns the alienlaser prefab at this object's position and rotation, using one random
 * delay of 1–15 seconds both before the first shot and between shots.
 */
using UnityEngine;

public class AlienController : MonoBehaviour 
{
	public Rigidbody alienlaser;	
	
	public virtual void shootLaser ()
	{
		Instantiate(alienlaser, this.transform.position, this.transform.rotation);
	}
	
	// Use this for initialization
	public virtual void Start () 
	{
		var random = Random.Range(1f, 15f);
		InvokeRepeating("shootLaser", random, random);
	}
}
