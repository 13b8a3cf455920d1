using UnityEngine;
using System;

[Serializable]
public class EnemyInteraction : MonoBehaviour
{	
	private bool fall;
	private float fallen;
	
	public GameObject Player;
	public Transform spawnPoint;
	public bool stomp;
	
	// Use this for initialization
	virtual public void Start ()
	{
		fall = false;
		fallen = 0;
	}
	
	// -------------------------------------------------------------------
	// Respawns the player when it touches the enemy without stomping it
	virtual public void OnTriggerEnter (Collider other)
	{
		// Touching an unstomped enemy kills and respawns the player, and the camera is retargeted
		// to the new instance.
		if (other.tag == "Player" && !stomp) {
			// Destroys the current player
			Destroy (other.gameObject);
			
			// Spawns a new player and points the camera at it
			GameObject newPlayer = (GameObject)Instantiate (Player, spawnPoint.position, Quaternion.identity);
			
			// Assumes the main camera has a SmoothFollow component.
			SmoothFollow camera = (SmoothFollow)Camera.main.GetComponent (typeof(SmoothFollow));
			camera.target = newPlayer.transform;
		}
	}
	
	
	// -------------------------------------------------------------------
	// Update is called once per frame
	virtual public void Update ()
	{
		
		// If player stomps the enemy
		if (stomp) {
			// Disable the movement of enemy object
			((Movement)transform.gameObject.GetComponent (typeof(Movement))).enabled = false;
			
			// Pushes the stomped enemy 6 units back in z, behind the playfield.
			Vector3 position = transform.position;
			position.z = position.z + 6;
			transform.position = position;
			
			// Shrinks the enemy block
			Vector3 scale = transform.localScale;
			scale.y = scale.y / 2;
			transform.localScale = scale;
			
			// Sets stomp flag to false
			stomp = false;
			
			// After stomping the enemy it will fall off the map	
			fall = true;
			
			// Turns off the trigger on the enemy's collider
			transform.collider.isTrigger = false;
		}
		
		
		// Sinks 0.05 units per frame, frame-rate dependent; after 160 frames fallen drops below -8
		// and the enemy is destroyed.
		if (fall) {
			// Enemy falls off the level
			Vector3 fallPosition = transform.position;
			fallPosition.y = fallPosition.y - 0.05f;
			transform.position = fallPosition;
			fallen = fallen - 0.05f;
		}
		
		// Destroys the enemy object after it has fallen down far enough
		if (fallen < -8)
			Destroy (gameObject);
	}
}
