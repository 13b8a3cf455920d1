using UnityEngine;
using System;

[Serializable]
public class Checkpoint : MonoBehaviour
{
	public GameObject spawnPoint;
	public bool removeCheckpointOnActivation;


	// Moves the spawn point to this checkpoint when the player reaches it
	virtual public void OnTriggerEnter (Collider other)
	{
		if (other.tag == "Player")
		{
			// Only x moves to the checkpoint; the spawn point keeps its own height and depth.
			spawnPoint.transform.position = new Vector3(transform.position.x, spawnPoint.transform.position.y, spawnPoint.transform.position.z);

			if(removeCheckpointOnActivation)
				Destroy(gameObject);
		}
	}
}
