/*
 * Loads Scene2 when the player, standing inside this trigger, releases the up arrow.
 */
using UnityEngine;
using System;

[Serializable]
public class LevelComplete : MonoBehaviour
{
	
	// Triggers the level to end
	virtual public void OnTriggerStay (Collider other)
	{
		if (other.tag == "Player" && Input.GetKeyUp(KeyCode.UpArrow))
		{
			Application.LoadLevel("Scene2");
		}
	}
}
