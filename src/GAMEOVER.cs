/*
 * Draws a centered Game Over panel on every GUI pass, with buttons that load the MainMenu or
 * InGame scene.
 */
using UnityEngine;

public class GAMEOVER : MonoBehaviour 
{
	public virtual void OnGUI ()
	{
		GUI.BeginGroup (new Rect ( Screen.width / 2 - 50, Screen.height / 2-50,100,150 ));
		// The rectangles from here to EndGroup are relative to the group's corner.
		GUI.Box(new Rect(0,0,100,150), "Game Over");
		
		if (GUI.Button (new Rect (10, 30, 80, 30), "Main Menu")) 
		{
			Application.LoadLevel("MainMenu");
		}
		
		if (GUI.Button (new Rect (10, 70, 80, 30), "Play Again"))
		{
			Application.LoadLevel("InGame");
		}
		
		GUI.EndGroup ();
			
	}
}
