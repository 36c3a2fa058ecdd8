/*
 * Moves the player sideways, fires a laser on Space, and loses health when an alien laser touches
 * it, while staying one unit inside the borders that BordersCalculator computes.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
	public Rigidbody playerLaser;
	public Transform ShieldMesh; 
	public KeyCode ShieldKeyInput; 
	public int time;
	public int rand; 
	
	public PlayerController(){
		time = 20; 
	}
	
	public virtual void OnTriggerEnter (Collider other)
	{
		if (other.gameObject.tag == "alienlaser")
		{
		 	// Each alien laser contact costs one health point, and this method does not remove the
		 	// laser.
		 	GameController.health--;	
		}	
	}
	
	public virtual void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Space))
		{
			Instantiate(playerLaser, transform.position, transform.rotation); 
			// GameController derives missed shots as shots fired minus score.
			GameController.shotsFired++;
		}
		
		var offset = 1.0f; 
		
		// The clamp runs before this frame's movement, so the player can end a frame up to one
		// step (10 units per second times deltaTime) past the limit.
		if (transform.position.x < BordersCalculator.leftmost + offset)
		{
			Vector3 temp = transform.position;
			temp.x = BordersCalculator.leftmost + offset;
			transform.position = temp;
		}
		
		if (transform.position.x > BordersCalculator.rightmost - offset)
		{
			Vector3 temp = transform.position;
			temp.x = BordersCalculator.rightmost - offset;
			transform.position = temp;
		}
		
		var horizontal = Input.GetAxis("Horizontal");
		horizontal = horizontal * 10 * Time.deltaTime;
		transform.Translate(horizontal, 0, 0); 
	}
}
