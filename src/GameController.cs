using UnityEngine;

public class GameController : MonoBehaviour 
{
	public static int score = 0;
	public int shotsMissed = 0;
	public static int shotsFired = 0;
	public static int levelsPlayed = 1;
	public static int health = 100;
	public static int rows = 3;
	public static int cols = 5; 
	
	public virtual void Awake ()
	{	
		//When more than a single GameController has been made, these controllers(with their effects) will be destroyed
		if(GameObject.FindGameObjectsWithTag("GameController").Length > 1)
		{
			// Removes only this component, not its GameObject, so the survivor keeps the static
			// counters.
			Destroy(this);
		}
	}

	public virtual void Start () 

	{
		DontDestroyOnLoad(this);
	}
	
	public virtual void Update ()

	{
		// Every hit adds one to score, so fired minus score is the shots that hit nothing.
		shotsMissed = shotsFired - score; 
		
		var alienCounter = GameObject.FindGameObjectsWithTag("enemy").Length;
		
		//The In Game level is reloaded whenever all the aliens are defeated.
		//Playing this level thrice, after which the Player wins the game.
		if((alienCounter == 0) && (levelsPlayed < 4))
		{
			// Each cleared swarm adds one alien row to the next level: 3, 4, 5 rows.
			levelsPlayed++;
			rows++;
			Application.LoadLevel("InGame");	
		}
			
		//When the Player runs out of health or has played the game on all levels, he is redirected to the GAMEOVER screen. 	
		if ((health <= 0) || (levelsPlayed >= 4))
		{
			Destroy(GameObject.FindGameObjectWithTag("player"));
			Destroy(GameObject.FindGameObjectWithTag("enemy"));
			Application.LoadLevel("GameOver");
			// A new game starts from the first values and with a new controller.
			score = 0;
			shotsFired = 0;
			levelsPlayed = 1;
			health = 100;
			rows = 3;
			Destroy(gameObject);
		}
	}	
	
	public virtual void OnGUI ()
	{
		GUI.color = Color.green;
		GUI.Label(new Rect(10, 0, 200, 50), "Health: " + health);
		GUI.Label(new Rect(90, 0, 200, 50), "Score: " + score);
		GUI.Label(new Rect(160, 0, 200, 50), "Shots: " + shotsFired);
		GUI.Label(new Rect(230, 0, 200, 50), "Shots Missed: " + shotsMissed);
		GUI.Label(new Rect(340, 0, 200, 50), "Level: " + levelsPlayed);
	}		
}
