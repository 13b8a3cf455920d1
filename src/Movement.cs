using UnityEngine;
using System;

[Serializable]
public class Movement : MonoBehaviour
{
	/// <summary>
	/// Starting position recorded in Start; travel runs from here to here plus the max.
	/// </summary>
	private float Xpos;
	private float Ypos;
	
	private bool VerticalMaxReached;
	private bool HorizontalMaxReached;
	
	// Directions in which the object travels
	public bool VerticalMovement;
	public bool HorizontalMovement;
	
	// Max travel distances and step sizes
	public float VerticalMax;
	public float VerticalStep;
	public float HorizontalMax;
	public float HorizontalStep;
	
	
	// Use this for initialization
	virtual public void Start ()
	{
		// Sets the starting point of the world object
		Xpos = transform.position.x;
		Ypos = transform.position.y;
		VerticalMaxReached = false;
		HorizontalMaxReached = false;
	}
	
	
	// Update is called once per frame
	virtual public void Update ()
	{
		// World object turns back after reaching max travel distance or its starting point
		if (transform.position.x >= Xpos + HorizontalMax)
			HorizontalMaxReached = true;
		else {
			// Direction flips back only once the object passes below its start, so it overshoots
			// by up to one step at each end.
			if (transform.position.x < Xpos)
				HorizontalMaxReached = false;	
		}
		
		// A max of zero or less sets the flag at once, and the object oscillates around its start.
		if (transform.position.y >= Ypos + VerticalMax)
			VerticalMaxReached = true;
		else {
			if (transform.position.y < Ypos)
				VerticalMaxReached = false;	
		}

		
		if (VerticalMovement){
			Vector3 position = transform.position;
			// If maximum distance traveled is not reached, move world object vertically
			if(!VerticalMaxReached){
				// Step is applied per frame, not scaled by deltaTime, so speed depends on frame
				// rate.
				position.y = position.y + VerticalStep;  
			} else {
				// If maximum distance traveled is reached, move world object back vertically
				position.y = position.y - VerticalStep;
			}
			transform.position = position;
		}
		
		if (HorizontalMovement) {
			Vector3 position = transform.position;
			//If maximum distance traveled is not reached, move world object horizontally
			if(!HorizontalMaxReached){
				position.x = position.x + HorizontalStep;
			} else {
				// If maximum distance traveled is reached, move world object back horizontally
				position.x = position.x - HorizontalStep;	
			}
			transform.position = position;
		}
	}
}
