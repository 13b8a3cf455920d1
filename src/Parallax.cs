using UnityEngine;
using System;

[Serializable]
public class Parallax : MonoBehaviour
{
	private float X;
	
	public int offset;
	public bool followCamera;
	
	// Use this for initialization
	virtual public void Start ()
	{
		// Used to store current position of Camera
		X = Camera.main.transform.position.x;
	}
	
	
	// Update is called once per frame
	virtual public void Update ()
	{
		Vector3 position = transform.position;
		if (followCamera)
		{
			// Position is set absolutely from camera travel since Start, divided by offset; offset
			// 4 moves one unit per four camera units. Zero offset yields infinity or NaN.
			position.x = (Camera.main.transform.position.x - X) / offset;             	
		}	
		
		else 
		{
			// Opposite direction: the layer scrolls against the camera.
			position.x = -(Camera.main.transform.position.x - X) / offset;
		}
		transform.position = position;
	}
}
