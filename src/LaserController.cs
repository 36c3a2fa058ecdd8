/*
 * Moves a projectile along its local up axis, up for player shots and down for alien shots, and
 * removes it once it leaves the camera view.
 */
using UnityEngine;

public class LaserController : MonoBehaviour 
{
	public bool shootingUp;

	public virtual void Update () 
	{
		if (shootingUp)
		{
			transform.Translate(Vector3.up * 25 * Time.deltaTime); 	
		}
		else
		{
			transform.Translate(Vector3.up * -10 * Time.deltaTime);
		}		
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		// Only upward shots score, so alien lasers pass through enemies; a hit adds one point and
		// destroys both objects.
		if (shootingUp && (other.gameObject.tag == "enemy"))
		{			
			GameController.score++;
			Destroy (other.gameObject);
			Destroy(gameObject);
		}
	}
	
	//When a projectile goes out of view, it is destroyed
	public virtual void OnBecameInvisible ()
	{
		Destroy (gameObject);
	}
}
