/*
 * Spawns a grid of aliens as children of this object, sweeps the swarm between two x limits, and
 * lowers it one unit every five seconds, four times.
 */
using UnityEngine;
using System.Collections;

public class SwarmController : MonoBehaviour 
{
	public float leftborder = -17;
	public float rightborder = 17;
	public bool touchedrightwall;
	public bool touchedleftwall;
	public Rigidbody alien;
			
	public virtual void moveDown ()
	{
		var pos = transform.position;
		pos.y -= 1;		
		transform.position = pos; 
	}	
	
	public virtual void createAliens (int rows, int cols)
	{
		for(var i = 0; i < rows; i++)
		{
			for (var j = 0; j < cols; j++)
			{
				// Aliens sit two units apart along x starting at world x 0, and one unit apart
				// along y below the swarm; as children, they follow the swarm's movement.
				var createdAlien = (Rigidbody)Instantiate(alien, new Vector3(j*2, (transform.position.y - i), 1), Quaternion.identity);
				createdAlien.transform.parent = transform;
			}
		}
	}
	
	public virtual IEnumerator Start ()
	{
		if (GameController.levelsPlayed < 5)
		{
			createAliens(GameController.rows, GameController.cols);
			var counter = 0;
			while(counter < 4)
			{
				yield return new WaitForSeconds(5);
				moveDown();
				counter++;	
			}
		}
	}
		
	public virtual void Update () 
	{
		if (transform.position.x > rightborder)
		{
			touchedrightwall = true;
		}			
		
		if (transform.position.x < leftborder)
		{
			touchedleftwall = true;
		}
		
		// Once past the right limit, the swarm moves left until it passes the left limit. On that
		// frame the left and right steps cancel, and on the next frame both flags reset.
		if (touchedrightwall == false)
		{
			touchedleftwall = false;
			transform.Translate(Vector3.right * 5 * Time.deltaTime);	
		}
		
		if (touchedrightwall)
		{
			transform.Translate(Vector3.left * 5 * Time.deltaTime);
		}
		
		if (touchedleftwall)
		{
			touchedrightwall = false;
			transform.Translate(Vector3.right * 5 * Time.deltaTime);
		}
	}
}
