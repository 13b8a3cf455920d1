using UnityEngine;
using System;
/*
This camera smoothes out rotation around the y-axis and height

Place the script on the camera (or a pivot object),
drag the target and press play
*/

[Serializable]
public class SmoothFollow : MonoBehaviour
{
	public Transform target;
	public float distance;
	public float height;
	public float damping;
	public bool smoothRotation;
	public float rotationDamping;


	public SmoothFollow ()
	{
		distance = 3.0f;
		height = 3.0f;
		damping = 5.0f;
		smoothRotation = true;
		rotationDamping = 10.0f;
	}

	/// <summary>
	/// Throws each frame while target is null, such as between the player's destruction and respawn
	/// if it isn't reassigned.
	/// </summary>
	virtual public void Update ()
	{
		// Calculate the wanted position behind and above the target
		Vector3 wantedPosition = target.TransformPoint (0, height, -distance);

		// Damp the position
		transform.position = Vector3.Lerp (transform.position, wantedPosition, Time.deltaTime * damping);
		
		// Damp the rotation towards the target
		if (smoothRotation) {
			Quaternion wantedRotation = Quaternion.LookRotation (target.position - transform.position, target.up);
			transform.rotation = Quaternion.Slerp (transform.rotation, wantedRotation, Time.deltaTime * rotationDamping);
		} else 
			transform.LookAt (target, target.up);
		
		// Reset the local rotation of the camera
		transform.localRotation = Quaternion.identity;
	}
}
