/*
 * Draws a centered main menu panel whose Start button loads the InGame scene and whose Exit button
 * quits the application.
 */
using UnityEngine;

public class MAINMENU : MonoBehaviour 
{
	public virtual void OnGUI ()
	{
		GUI.BeginGroup (new Rect ( Screen.width / 2 - 50, Screen.height / 2-50,100,150 ));
		GUI.Box(new Rect(0,0,100,125), "Main menu");
		
		if (GUI.Button (new Rect (10, 30, 80, 30), "Start")) 
		{
			Application.LoadLevel("InGame");
		}
		
		if (GUI.Button (new Rect (10, 80, 80, 30), "Exit"))
		{
			Application.Quit ();
		}
		
		GUI.EndGroup ();
		
			
	}
}
