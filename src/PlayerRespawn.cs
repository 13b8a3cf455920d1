using UnityEngine;
using System;

[Serializable]
public class PlayerRespawn : MonoBehaviour
{
	public GameObject Player;
	public Transform spawnPoint;


	// Removes anything that enters and respawns the player at the spawn point
	virtual public void OnTriggerEnter (Collider other)
	{
		// Destroys the object that entered; Destroy takes effect at the end of the frame, so
		// other's tag can still be read below.
		Destroy(other.gameObject);
		
		// Anything entering is removed, but only the player is respawned and gets the camera
		// retargeted.
		if (other.tag == "Player")
		{
			// Spawns a new player
			GameObject newPlayer = (GameObject)Instantiate (Player, spawnPoint.position, Quaternion.identity);
		
			SmoothFollow camera = (SmoothFollow)Camera.main.GetComponent(typeof(SmoothFollow));
			camera.target = newPlayer.transform;
		}
	}

}
