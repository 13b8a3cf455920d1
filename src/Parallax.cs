using UnityEngine;
using System;

[Serializable]
public class Parallax : MonoBehaviour
{
	private float cameraStartX;
	private float startX;
	
	public int offset;
	public bool followCamera;
	
	// Use this for initialization
	virtual public void Start ()
	{
		// Used to store current position of Camera
		cameraStartX = Camera.main.transform.position.x;
		// and of this layer, which moves from there
		startX = transform.position.x;
	}
	
	
	// Update is called once per frame
	virtual public void Update ()
	{
		Vector3 position = transform.position;
		if (followCamera)
		{
			// Position is the layer's start plus camera travel since Start, divided by offset; offset
			// 4 moves one unit per four camera units. Zero offset yields infinity or NaN.
			position.x = startX + (Camera.main.transform.position.x - cameraStartX) / offset;             	
		}	
		
		else 
		{
			// Opposite direction: the layer scrolls against the camera.
			position.x = startX - (Camera.main.transform.position.x - cameraStartX) / offset;
		}
		transform.position = position;
	}
}
