using UnityEngine;

public class BordersCalculator : MonoBehaviour 
{
	public static float leftmost;
	public static float rightmost;
	public static float topmost;
	public static float bottommost;

	// Use this for initialization
	public virtual void Start () 
	{
	
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
		//Borders(in worldpoints) are calculated
		leftmost    = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).x; 
		// Borders are recomputed every frame so a resized screen or moved camera is picked up.
		rightmost   = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width,0,0)).x; 
		topmost     = Camera.main.ScreenToWorldPoint(new Vector3(0,Screen.height,0)).y;
		bottommost  = Camera.main.ScreenToWorldPoint(new Vector3(0,0,0)).y;
	}
	
	//Thanks to this function one can enable the borders for the specified object 
	public static void EnableBorders(Transform _object)
	{
		// Crossing one side puts the object on the opposite side, wrapping it around the screen.
		if (_object.position.x < (leftmost))
		{
			Vector3 temp = _object.position;
			temp.x = rightmost;	
			_object.position = temp;
		}
		
		if (_object.position.x > (rightmost))
		{
			Vector3 temp = _object.position;
			temp.x = leftmost;
			_object.position = temp;
		}
		
		if (_object.position.y > (topmost))
		{
			Vector3 temp = _object.position;
			temp.y = bottommost;
			_object.position = temp;
		}
		
		if (_object.position.y < (bottommost))
		{
			Vector3 temp = _object.position;
			temp.y = topmost;
			_object.position = temp;
		}
	}
}
